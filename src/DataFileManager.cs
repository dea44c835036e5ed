/*
 * Builds the paths of the application's per-user data files under the local application data
 * folder and replaces the database file with a copy of another file. The single instance holds
 * these paths. Initialize must run first: until then the path properties are null, and
 * OverwriteDatabase has no target.
 */
using System;
using System.IO;

namespace Quavelix.Data
{
    public class DataFileManager
    {
        /// <summary>
        /// Set on the first read of Instance. The private constructor stops outside code from
        /// making other instances.
        /// </summary>
        private static DataFileManager _instance;
        public const String LogFileName = "quavelix-log.txt";
        public const String SettingsFileName = "Settings.xml";
        private const String NewVersionFilename = "new-version.xml";

        private DataFileManager()
        {
        }

        public static DataFileManager Instance 
        {
            get {
                if (_instance == null) {
                    _instance = new DataFileManager();
                }
                return _instance;
            }
        }

        public String DataFolderFullName { get; private set; }
        public String UserTempFolder { get; private set; }
        public String SettingsFileFullName { get; private set; }
        public String DatabaseFileFullName { get; private set; }
        public String NewVersionFileFullName { get; private set; }

        /// <summary>
        /// Each call recomputes every path. The flag only changes which database file name is used.
        /// </summary>
        public void Initialize(Boolean isXmlDatabase = false)
        {
            String appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            
            this.DataFolderFullName = Path.Combine(appData, "Quavelix");
            this.UserTempFolder = Path.Combine(this.DataFolderFullName, "Temp");
            // Creating Temp also creates the Quavelix data folder above it, so every path set here
            // has an existing parent folder.
            this.CreateDirectory(this.UserTempFolder);

            this.SettingsFileFullName = Path.Combine(this.DataFolderFullName, SettingsFileName);

            String dbFileName = this.GetDatabaseFileName(isXmlDatabase);
            this.DatabaseFileFullName = Path.Combine(this.DataFolderFullName, dbFileName);

            this.NewVersionFileFullName = Path.Combine(this.DataFolderFullName, NewVersionFilename);
        }

        private string GetDatabaseFileName(bool isXmlDatabase)
        {
            // The flag picks between two fixed file names. Both files live in the same data
            // folder.
            if (isXmlDatabase)
            {
                return XmlDatabaseInstance.DatabaseFileName;
            }
            else
            {
                return DatabaseInstance.DatabaseFileName;
            }
        }

        /// <summary>
        /// Returns the folder's DirectoryInfo whether it was just created or already existed.
        /// </summary>
        private DirectoryInfo CreateDirectory(string folderFullName)
        {
            DirectoryInfo di = new DirectoryInfo(folderFullName);
            if (di.Exists == false)
            {
                di.Create();
            }
            return di;
        }

        public Boolean OverwriteDatabase(String newDatabaseFilename)
        {
            // The true argument replaces an existing database file. Any exception, such as a
            // missing source or a locked target, is reported as false instead of being thrown.
            try
            {
                File.Copy(newDatabaseFilename, this.DatabaseFileFullName, true);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
