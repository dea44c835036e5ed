/*
 * Shared test support: TempFolderTest gives each test instance its own folder under the system
 * temp path and deletes it on Dispose. TestSubjects fills a Subject through reflection and
 * compares two Subjects property by property.
 */
using System;
using System.IO;
using Quavelix.Data.Entities;
using Xunit;

namespace Quavelix.Data.Tests
{
    /// <summary>
    /// Gives each test a new empty folder, deleted afterwards.
    /// </summary>
    public abstract class TempFolderTest : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps folders from clashing between tests and between runs.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "quavelix-tests-" + Guid.NewGuid());

        protected TempFolderTest()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes files and subfolders the test created.
            Directory.Delete(Folder, true);
        }
    }

    public static class TestSubjects
    {
        /// <summary>
        /// Every field gets its own value, except NoteBarrage, a nullable note left unset.
        /// </summary>
        public static Subject Make(string nom)
        {
            var subject = new Subject
                              {
                                  Id = Guid.NewGuid(),
                                  DateNaissance = new DateTime(2010, 3, 5),
                                  DatePassation = new DateTime(2024, 11, 28, 14, 7, 9),
                              };
            // Counts up from 1 across every int and int? property, so within one subject no two
            // numeric fields share a value.
            var value = 1;
            foreach (var property in typeof(Subject).GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    // A string property named X gets "X Durand" for nom "Durand", so swapped
                    // string fields would show up in a comparison.
                    property.SetValue(subject, property.Name + " " + nom);
                }
                else if (property.PropertyType == typeof(int) || property.PropertyType == typeof(int?))
                {
                    property.SetValue(subject, value++);
                }
            }
            // The loop has already set Nom to "Nom <nom>" and given NoteBarrage a number, so both
            // are set back here.
            subject.Nom = nom;
            subject.NoteBarrage = null;
            return subject;
        }

        public static void AssertSameFields(Subject expected, Subject actual)
        {
            foreach (var property in typeof(Subject).GetProperties())
            {
                // Static Equals compares boxed values by value and treats two nulls as equal, so
                // an unset nullable matches an unset one.
                Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)), property.Name + " differs");
            }
        }
    }
}
