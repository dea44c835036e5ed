/*
 * Export container written as indented UTF-8 XML: ExportDatabase stamps the version and current
 * local time, then serializes the object, including whatever ExchangeSubjects the caller has
 * filled in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Quavelix.Data.Exchange
{
    public class ExchangeDataModel
    {
        public List<ExchangeSubject> ExchangeSubjects { get; set; }

        public string ExportVersion { get;set; }
        public string ExportDate { get;set; }

        public void ExportDatabase(string targetExportFile, string exportVersion)
        {
            ExportVersion = exportVersion;
            // No format provider is given, so the '/' separators follow the current culture; day
            // and month carry no leading zeros and hours run 0 to 23.
            ExportDate = string.Format("{0:d/M/yyyy HH:mm:ss}", DateTime.Now);
            var serializer = new XmlSerializer(typeof(ExchangeDataModel));
            var xmlWriterSettings = new XmlWriterSettings {Indent = true, Encoding = Encoding.UTF8};
            using (var writer = XmlWriter.Create(targetExportFile, xmlWriterSettings))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
