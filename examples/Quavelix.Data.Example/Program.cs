/*
 * Runs the data layer from start to finish, taking an export file path and one or more subject
 * names. It stores the names in a new object database and installs that file as the data folder's
 * database. It then reads the subjects back, saves them to the XML database and reloads it, and
 * finally exports them and deserializes the export. DataFileManager.Initialize must run before any
 * of its folder or file names are used, and Initialize(true) is what switches DatabaseFileFullName
 * to the XML file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NDatabase;
using Quavelix.Data.Entities;
using Quavelix.Data.Exchange;

namespace Quavelix.Data.Example
{
    /// <summary>
    /// Plays the calling program's part: writes a legacy database of the given subjects, installs
    /// it, copies it to the XML database, exports it and reads the export back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // At least two arguments are needed: args[0] is the export path and every later
            // argument is one subject name.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage : Quavelix.Data.Example <export file> <Nom> [<Nom> ...]");
                return 1;
            }
            var exportFile = args[0];
            var dataFileManager = DataFileManager.Instance;
            dataFileManager.Initialize();
            Console.WriteLine("Dossier de données : {0}", dataFileManager.DataFolderFullName);

            // The earlier program wrote the legacy database; the stand-in writes one here.
            var legacyFile = Path.Combine(dataFileManager.UserTempFolder, DatabaseInstance.DatabaseFileName);
            // OdbFactory.Open throws FileNotFoundException for a missing file but treats a
            // zero-length file as an empty database, so the empty file has to exist first.
            File.WriteAllText(legacyFile, string.Empty);
            using (var odb = OdbFactory.Open(legacyFile))
            {
                // Each name becomes one Subject with a fresh Guid; nothing reaches the file until
                // the using block disposes the database.
                foreach (var nom in args.Skip(1))
                {
                    odb.Store(new Subject { Id = Guid.NewGuid(), Nom = nom });
                }
            }
            var database = new DatabaseInstance();
            // The || short-circuits: when the copy fails, the corruption check never runs, and
            // both cases print the same message and return 1.
            if (!dataFileManager.OverwriteDatabase(legacyFile) || database.IsDatabaseCorrupted())
            {
                Console.WriteLine("Base non installée ou corrompue : {0}", dataFileManager.DatabaseFileFullName);
                return 1;
            }
            // The list is built once and used for both the XML database and the export, while
            // DatabaseFileFullName still names the object database.
            var subjects = database.GetAllSubjects().ToList();

            dataFileManager.Initialize(true);
            new XmlDatabaseInstance { AllSubjects = subjects }.Save(dataFileManager.DatabaseFileFullName);
            var xmlDatabase = XmlDatabaseInstance.Load(dataFileManager.DatabaseFileFullName);
            Console.WriteLine("Base XML : {0} sujet(s)", xmlDatabase.AllSubjects.Count);

            // Each Subject is wrapped in an ExchangeSubject, and "1.0" is written into the export
            // as its version.
            var model = new ExchangeDataModel { ExchangeSubjects = subjects.Select(s => new ExchangeSubject(s)).ToList() };
            model.ExportDatabase(exportFile, "1.0");
            ExchangeDataModel imported;
            using (var reader = File.OpenRead(exportFile))
            {
                // The export is read back with a plain XmlSerializer, and AsSubject turns each
                // entry back into a Subject for printing.
                imported = (ExchangeDataModel)new XmlSerializer(typeof(ExchangeDataModel)).Deserialize(reader);
            }
            foreach (var subject in imported.ExchangeSubjects.Select(s => s.AsSubject()))
            {
                Console.WriteLine("{0} {1}", subject.Nom, subject.Id);
            }
            return 0;
        }
    }
}
