/*
 * Tests DataFileManager and DatabaseInstance against a per-test data folder. The constructor
 * points the data location at the test's folder and calls Initialize, so every test sees
 * Folder/Quavelix with its Temp subfolder. WriteLegacyDatabase builds a source database through
 * OdbFactory, and OverwriteDatabase installs it before DatabaseInstance reads it.
 */
using System;
using System.IO;
using System.Linq;
using NDatabase;
using Quavelix.Data.Entities;
using Xunit;

namespace Quavelix.Data.Tests
{
    /// <summary>
    /// DataFileManager is one instance for the whole process, so every test that uses it stays in
    /// this class, whose tests run one at a time. LocalApplicationData is pointed at the test's folder.
    /// </summary>
    public class DataFileManagerTests : TempFolderTest
    {
        /// <summary>
        /// This is the process-wide instance, not a new one, so each test re-initializes it against
        /// its own folder.
        /// </summary>
        private readonly DataFileManager _manager = DataFileManager.Instance;

        public DataFileManagerTests()
        {
            // This has to come before Initialize, which works out the data folder; otherwise the
            // paths asserted below would point outside Folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            _manager.Initialize();
        }

        /// <summary>
        /// The file is created empty because Open rejects a missing file; disposing the database
        /// writes the subjects in order, and with no subjects the file stays zero-length.
        /// </summary>
        private string WriteLegacyDatabase(params Subject[] subjects)
        {
            var file = Path.Combine(_manager.UserTempFolder, "legacy.db");
            File.WriteAllText(file, string.Empty);
            using (var odb = OdbFactory.Open(file))
            {
                foreach (var subject in subjects)
                {
                    odb.Store(subject);
                }
            }
            return file;
        }

        /// <summary>
        /// Without an argument Initialize names the .db database; Initialize(true) changes only
        /// DatabaseFileFullName, to Quavelix-v1.xml.
        /// </summary>
        [Fact]
        public void Initialize_CreatesTempFolderAndPointsEachFileIntoTheDataFolder()
        {
            var dataFolder = Path.Combine(Folder, "Quavelix");
            Assert.True(Directory.Exists(Path.Combine(dataFolder, "Temp")));
            Assert.Equal(Path.Combine(dataFolder, "Temp"), _manager.UserTempFolder);
            Assert.Equal(Path.Combine(dataFolder, "Settings.xml"), _manager.SettingsFileFullName);
            Assert.Equal(Path.Combine(dataFolder, "new-version.xml"), _manager.NewVersionFileFullName);
            Assert.Equal(Path.Combine(dataFolder, "Quavelix-v1.db"), _manager.DatabaseFileFullName);

            _manager.Initialize(true);

            Assert.Equal(Path.Combine(dataFolder, "Quavelix-v1.xml"), _manager.DatabaseFileFullName);
        }

        /// <summary>
        /// A failed copy returns false and leaves the installed database exactly as the earlier
        /// copy wrote it.
        /// </summary>
        [Fact]
        public void OverwriteDatabase_CopiesTheFileOverTheDatabase_AndLeavesItWhenTheSourceIsMissing()
        {
            var source = WriteLegacyDatabase(TestSubjects.Make("Durand"));

            Assert.True(_manager.OverwriteDatabase(source));
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(_manager.DatabaseFileFullName));

            Assert.False(_manager.OverwriteDatabase(Path.Combine(Folder, "missing.db")));
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(_manager.DatabaseFileFullName));
        }

        /// <summary>
        /// The same DatabaseInstance gives three different answers, so it must inspect the current
        /// file on each call: no file, a file holding plain text, and then a real database.
        /// </summary>
        [Fact]
        public void IsDatabaseCorrupted_IsFalseOnlyForADatabaseTheStoreWrote()
        {
            var database = new DatabaseInstance();
            Assert.True(database.IsDatabaseCorrupted());

            File.WriteAllText(_manager.DatabaseFileFullName, "not a database");
            Assert.True(database.IsDatabaseCorrupted());

            _manager.OverwriteDatabase(WriteLegacyDatabase(TestSubjects.Make("Durand")));
            Assert.False(database.IsDatabaseCorrupted());
        }

        /// <summary>
        /// Indexes are compared pairwise, so this also checks that subjects come back in the order
        /// they were stored.
        /// </summary>
        [Fact]
        public void GetAllSubjects_ReturnsEveryStoredSubjectWithItsFields()
        {
            var stored = new[] { TestSubjects.Make("Durand"), TestSubjects.Make("Martin") };
            _manager.OverwriteDatabase(WriteLegacyDatabase(stored));

            var read = new DatabaseInstance().GetAllSubjects().ToList();

            Assert.Equal(2, read.Count);
            TestSubjects.AssertSameFields(stored[0], read[0]);
            TestSubjects.AssertSameFields(stored[1], read[1]);
        }
    }
}
