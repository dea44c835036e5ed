// Stand-in for the NDatabase object database, which no package registry here serves. It holds only
// what Quavelix.Data and its tests call. Objects are kept in a text file, one per line: the type's
// full name, a tab, then the object as XmlSerializer writes it, on one line. A zero-length file is
// an empty database; a missing file, or a line this stand-in did not write, throws from Open.
// The file is written when the database is disposed, if anything was stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using NDatabase.Api;
using NDatabase.Api.Query;

namespace NDatabase
{
    public static class OdbFactory
    {
        public static IOdb Open(string fileName)
        {
            return new Odb(fileName);
        }
    }

    internal class Odb : IOdb
    {
        private readonly string _fileName;
        private readonly List<KeyValuePair<string, string>> _objects = new List<KeyValuePair<string, string>>();
        private bool _changed;

        public Odb(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Base introuvable", fileName);
            }
            _fileName = fileName;
            foreach (var line in File.ReadAllLines(fileName))
            {
                var tab = line.IndexOf('\t');
                if (tab <= 0)
                {
                    throw new InvalidDataException("Ligne inconnue dans " + fileName);
                }
                var xml = line.Substring(tab + 1);
                try
                {
                    XDocument.Parse(xml);
                }
                catch (XmlException ex)
                {
                    throw new InvalidDataException("Ligne illisible dans " + fileName, ex);
                }
                _objects.Add(new KeyValuePair<string, string>(line.Substring(0, tab), xml));
            }
        }

        public IObjectSet<T> QueryAndExecute<T>()
        {
            var serializer = new XmlSerializer(typeof(T));
            var result = new ObjectSet<T>();
            foreach (var entry in _objects.Where(o => o.Key == typeof(T).FullName))
            {
                using (var reader = new StringReader(entry.Value))
                {
                    result.Add((T)serializer.Deserialize(reader));
                }
            }
            return result;
        }

        public void Store<T>(T plainObject)
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true, NewLineHandling = NewLineHandling.None };
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, settings))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, plainObject);
            }
            // Line breaks inside values become character references, so each object stays on one line.
            var xml = text.ToString().Replace("\r", "&#xD;").Replace("\n", "&#xA;");
            _objects.Add(new KeyValuePair<string, string>(typeof(T).FullName, xml));
            _changed = true;
        }

        public void Dispose()
        {
            if (_changed)
            {
                File.WriteAllLines(_fileName, _objects.Select(o => o.Key + "\t" + o.Value));
                _changed = false;
            }
        }
    }

    internal class ObjectSet<T> : List<T>, IObjectSet<T>
    {
    }
}

namespace NDatabase.Api
{
    public interface IOdb : IDisposable
    {
        IObjectSet<T> QueryAndExecute<T>();

        void Store<T>(T plainObject);
    }
}

namespace NDatabase.Api.Query
{
    public interface IObjectSet<T> : IEnumerable<T>
    {
    }
}
