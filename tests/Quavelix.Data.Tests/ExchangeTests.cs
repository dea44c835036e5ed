/*
 * Checks the export format: ExportDatabase writes ExportVersion, ExportDate and one
 * ExchangeSubject per subject under ExchangeSubjects. Reading the file back with XmlSerializer and
 * AsSubject gives the original field values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Quavelix.Data.Exchange;
using Xunit;

namespace Quavelix.Data.Tests
{
    public class ExchangeTests : TempFolderTest
    {
        /// <summary>
        /// A new pair of subjects is built for each test, and Export always writes them to
        /// Folder/export.xml.
        /// </summary>
        private readonly Entities.Subject[] _subjects = { TestSubjects.Make("Durand"), TestSubjects.Make("Martin") };

        private string Export()
        {
            var file = Path.Combine(Folder, "export.xml");
            var model = new ExchangeDataModel { ExchangeSubjects = _subjects.Select(s => new ExchangeSubject(s)).ToList() };
            model.ExportDatabase(file, "1.0");
            return file;
        }

        [Fact]
        public void ExportDatabase_WritesVersionDateAndSubjects()
        {
            var root = XDocument.Load(Export()).Root;

            Assert.Equal("1.0", root.Element("ExportVersion").Value);
            // The date is parsed as day/month/year with a 24-hour time, so 28 Nov 2024 14:07:09
            // reads "28/11/2024 14:07:09"; being within one minute of now shows it is the export
            // time.
            var date = DateTime.ParseExact(root.Element("ExportDate").Value, "d/M/yyyy HH:mm:ss", CultureInfo.CurrentCulture);
            Assert.True(Math.Abs((DateTime.Now - date).TotalMinutes) < 1);
            var noms = root.Element("ExchangeSubjects").Elements("ExchangeSubject").Select(e => e.Element("Nom").Value);
            Assert.Equal(new[] { "Durand", "Martin" }, noms);
        }

        [Fact]
        public void ExportedFile_ReadBack_GivesTheSameSubjects()
        {
            ExchangeDataModel imported;
            using (var reader = File.OpenRead(Export()))
            {
                imported = (ExchangeDataModel)new XmlSerializer(typeof(ExchangeDataModel)).Deserialize(reader);
            }

            var subjects = imported.ExchangeSubjects.Select(s => s.AsSubject()).ToList();

            Assert.Equal(2, subjects.Count);
            TestSubjects.AssertSameFields(_subjects[0], subjects[0]);
            TestSubjects.AssertSameFields(_subjects[1], subjects[1]);
        }
    }
}
