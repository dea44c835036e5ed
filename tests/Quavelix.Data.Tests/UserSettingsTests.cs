/*
 * Tests UserSettings: a save-then-Initialize round trip, Initialize on missing and malformed
 * files, the Nom-only validity rule, and copying the profile through GetUserInfos and
 * SetUserInfos.
 */
using System.IO;
using System.Xml;
using Quavelix.Data.Entities;
using Xunit;

namespace Quavelix.Data.Tests
{
    public class UserSettingsTests : TempFolderTest
    {
        /// <summary>
        /// A new object on each call, so the comparisons are between two separately built settings.
        /// </summary>
        private static UserSettings MakeSettings()
        {
            return new UserSettings
                       {
                           Nom = "Durand",
                           Prenom = "Anne",
                           Email = "anne.durand@example.org",
                           Titre = "Psychologue",
                           Institution = "Cabinet",
                           NumeroAdeli = "759312345",
                           Adresse = "1 rue de la Paix",
                           Telephone = "0102030405",
                           LicenceKey = "licence",
                       };
        }

        [Fact]
        public void SaveSettings_ThenInitialize_GivesBackEveryField()
        {
            var file = Path.Combine(Folder, "Settings.xml");
            MakeSettings().SaveSettings(file);

            var settings = UserSettings.Initialize(file);

            // Strict equivalence compares every property in both directions, LicenceKey included.
            Assert.Equivalent(MakeSettings(), settings, true);
        }

        [Fact]
        public void Initialize_GivesEmptySettingsForAMissingFile_AndThrowsForAMalformedOne()
        {
            var file = Path.Combine(Folder, "Settings.xml");
            var settings = UserSettings.Initialize(file);
            Assert.Null(settings.Nom);
            Assert.Null(settings.LicenceKey);

            // A truncated document throws InvalidOperationException, the exception XmlSerializer
            // raises for unreadable XML.
            File.WriteAllText(file, "<UserSettings><Nom>");
            Assert.Throws<System.InvalidOperationException>(() => UserSettings.Initialize(file));
        }

        [Fact]
        public void AreSettingsValid_RequiresNomOnly()
        {
            Assert.True(new UserSettings { Nom = "Durand" }.AreSettingsValid());
            Assert.False(new UserSettings { Nom = "", Prenom = "Anne", Email = "a@example.org" }.AreSettingsValid());
        }

        [Fact]
        public void UserInfos_CarryEveryProfileField_AndLeaveTheLicenceKey()
        {
            var infos = MakeSettings().GetUserInfos();
            // Non-strict: only the members of infos must match, so the extra LicenceKey on the
            // settings is ignored.
            Assert.Equivalent(infos, MakeSettings());

            var settings = new UserSettings { LicenceKey = "cle" };
            settings.SetUserInfos(infos);

            Assert.Equivalent(infos, settings);
            // SetUserInfos copies the profile but keeps the key the settings already held.
            Assert.Equal("cle", settings.LicenceKey);
        }
    }
}
