/*
 * Holds the user's contact details and licence key, saved to and read from an XML settings file
 * with XmlSerializer. UserInfos carries the same eight contact fields without the key;
 * GetUserInfos and SetUserInfos copy those fields between the two types and never touch
 * LicenceKey. Callers load with Initialize, edit, then write back with SaveSettings.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Quavelix.Data.Entities
{
    public class UserInfos
    {
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string Email { get; set; }
        public string Titre { get; set; }
        public string Institution { get; set; }
        public string NumeroAdeli { get; set; }
        public string Adresse { get; set; }
        public string Telephone { get; set; }
    }

    public class UserSettings
    {
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string Email { get; set; }
        public string Titre { get; set; }
        public string Institution { get; set; }
        public string NumeroAdeli { get; set; }
        public string Adresse { get; set; }
        public string Telephone { get; set; }
        public string LicenceKey { get; set; }

        /// <summary>
        /// A missing file yields a blank instance, so a first run starts empty; an existing file
        /// that is not valid XML for this type makes Deserialize throw, and nothing here catches
        /// it.
        /// </summary>
        public static UserSettings Initialize(string settingsFileFullName)
        {
            if (File.Exists(settingsFileFullName))
            {
                var serializer = new XmlSerializer(typeof(UserSettings));
                using (XmlReader xmlReader = XmlReader.Create(settingsFileFullName))
                {
                    return (UserSettings)serializer.Deserialize(xmlReader);
                }
            }
            return new UserSettings();
        }

        public void SaveSettings(string settingsFileFullName)
        {
            var serializer = new XmlSerializer(typeof(UserSettings));
            // XmlWriter.Create replaces any existing file, so each save rewrites the whole
            // settings document.
            using (var writer = XmlWriter.Create(settingsFileFullName))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Only Nom is checked: a null or empty Nom makes the settings invalid, whatever the other
        /// fields hold.
        /// </summary>
        public bool AreSettingsValid()
        {
            if(string.IsNullOrEmpty(Nom))
            {
                return false;
            }
            return true;
        }

        [Obsolete("Remplacé par un fichier new-version")]
        public bool IsNewVersionAvailable { get; set; }

        public UserInfos GetUserInfos()
        {
            return new UserInfos
                       {
                           Nom = Nom,
                           Prenom = Prenom,
                           Email = Email,
                           Titre = Titre,
                           Institution = Institution,
                           NumeroAdeli = NumeroAdeli,
                           Adresse = Adresse,
                           Telephone = Telephone,
                       };
        }

        /// <summary>
        /// Fields are overwritten with whatever userInfos holds, nulls included, so a partly filled
        /// UserInfos clears the rest.
        /// </summary>
        public void SetUserInfos(UserInfos userInfos)
        {
            Nom = userInfos.Nom;
            Prenom = userInfos.Prenom;
            Email = userInfos.Email;
            Titre = userInfos.Titre;
            Institution = userInfos.Institution;
            NumeroAdeli = userInfos.NumeroAdeli;
            Adresse = userInfos.Adresse;
            Telephone = userInfos.Telephone;
        }
    }
}
