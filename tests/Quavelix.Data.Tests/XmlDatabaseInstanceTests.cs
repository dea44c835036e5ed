/*
 * Tests XmlDatabaseInstance: Save then Load keeps every subject in order with all fields. Load
 * also returns an empty AllSubjects for a missing or zero-length file instead of throwing.
 */
using System.IO;
using Xunit;

namespace Quavelix.Data.Tests
{
    public class XmlDatabaseInstanceTests : TempFolderTest
    {
        [Fact]
        public void Save_ThenLoad_GivesBackEverySubject()
        {
            // The file is named with DatabaseFileName, the name the class itself uses, inside the
            // test's folder.
            var file = Path.Combine(Folder, XmlDatabaseInstance.DatabaseFileName);
            var database = new XmlDatabaseInstance();
            database.AllSubjects.Add(TestSubjects.Make("Durand"));
            database.AllSubjects.Add(TestSubjects.Make("Martin"));
            database.Save(file);

            var loaded = XmlDatabaseInstance.Load(file);

            Assert.Equal(2, loaded.AllSubjects.Count);
            TestSubjects.AssertSameFields(database.AllSubjects[0], loaded.AllSubjects[0]);
            TestSubjects.AssertSameFields(database.AllSubjects[1], loaded.AllSubjects[1]);
        }

        [Fact]
        public void Load_GivesAnEmptyDatabaseForAMissingOrZeroLengthFile()
        {
            var file = Path.Combine(Folder, XmlDatabaseInstance.DatabaseFileName);
            // With no file at all, Load returns an instance whose AllSubjects is empty.
            Assert.Empty(XmlDatabaseInstance.Load(file).AllSubjects);

            File.WriteAllText(file, string.Empty);
            Assert.Empty(XmlDatabaseInstance.Load(file).AllSubjects);
        }
    }
}
