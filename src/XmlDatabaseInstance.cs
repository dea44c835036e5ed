/*
 * Keeps every Subject in a single XML file: Load returns an empty instance when the file is
 * missing or empty and otherwise deserializes it, while Save rewrites the whole file from
 * AllSubjects.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quavelix.Data.Entities;

namespace Quavelix.Data
{
    [System.Serializable]
    public class XmlDatabaseInstance
    {
        public const string DatabaseFileName = "Quavelix-v1.xml";

        public XmlDatabaseInstance()
        {
            // Starting with an empty list lets a fresh or empty-file instance be added to without
            // a null check.
            AllSubjects = new List<Subject>();
        }

        public List<Subject> AllSubjects { get; set; }

        public void Save(string filename)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlDatabaseInstance));
            using (var streamWriter = new StreamWriter(filename))
            {
                xmlSerializer.Serialize(streamWriter, this);
            }
        }

        public static XmlDatabaseInstance Load(string filename)
        {
            if(!File.Exists(filename))
            {
                return new XmlDatabaseInstance();
            }
            // The whole file is read only to test for emptiness; whitespace-only content is not
            // empty and goes on to Deserialize, which throws.
            if(string.IsNullOrEmpty(File.ReadAllText(filename)))
            {
                return new XmlDatabaseInstance();
            }
            var xmlSerializer = new XmlSerializer(typeof(XmlDatabaseInstance));
            using (var streamReader = new StreamReader(filename))
            using (var xmlReader = XmlReader.Create(streamReader))
            {
                return (XmlDatabaseInstance)xmlSerializer.Deserialize(xmlReader);
            }
        }
    }
}
