/*
 * Opens the NDatabase file whose path DataFileManager supplies, either to probe it or to load
 * every stored Subject. Each method opens and disposes its own connection, so none outlives a
 * call.
 */
using System;
using System.Collections.Generic;
using Quavelix.Data.Entities;
using log4net;
using NDatabase;
using NDatabase.Api;

namespace Quavelix.Data
{
    public class DatabaseInstance
    {
        public const string DatabaseFileName = "Quavelix-v1.db";
        private static readonly ILog Log = LogManager.GetLogger(typeof(DatabaseInstance));

        public bool IsDatabaseCorrupted()
        {
            try
            {
                // The empty block only opens and closes the file; any exception on the way is
                // logged and counts as corruption.
                using(var odb = OdbFactory.Open(DataFileManager.Instance.DatabaseFileFullName))
                {
                }
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Base corrompue : {0}", ex);
                return true;
            }
            return false;
        }

        public IEnumerable<Subject> GetAllSubjects()
        {
            var list = new List<Subject>();

            using (IOdb odb = OdbFactory.Open(DataFileManager.Instance.DatabaseFileFullName))
            {
                // Results are copied into a list before the connection is disposed, so callers can
                // enumerate them after the file is closed.
                list.AddRange(odb.QueryAndExecute<Subject>());
            }

            return list;
        }
    }
}
