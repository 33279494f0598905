using System;
using System.Data.SQLite;
using System.IO;
using LoggerdotNET;
using Utility;

namespace SQLiteUtility
{
    /// <summary>
    /// Runs SQL against the agent's SQLite database in the program data folder. Keys name the
    /// query's parameters, with or without the leading @, and values give them in the same order.
    /// </summary>
    public static class DBUtility
    {
        /// <summary>
        /// Reads the rows of a query and returns what the caller makes of them.
        /// </summary>
        public delegate object DBResult(SQLiteDataReader reader);

        private const string DatabaseFileName = "nix.db";
        private static readonly object schemaLock = new object();
        private static bool schemaCreated;

        public static object ExecuteQuery(string query, string[] keys, string[] values, DBResult result)
        {
            try
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand command = CreateCommand(connection, query, keys, values))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    return result(reader);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return null;
        }

        /// <summary>
        /// Runs an INSERT, UPDATE or DELETE and returns the number of rows changed, or -1 on failure.
        /// </summary>
        public static int ExecuteQueryForUpdate(string query, string[] keys, string[] values)
        {
            try
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand command = CreateCommand(connection, query, keys, values))
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return -1;
        }

        private static SQLiteConnection Open()
        {
            string path = Path.Combine(UtilityClass.GetProgramDataFolder(), DatabaseFileName);
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + path);
            connection.Open();
            lock (schemaLock)
            {
                if (!schemaCreated)
                {
                    using (Stream stream = typeof(DBUtility).Assembly.GetManifestResourceStream("SQLiteUtility.Schema.sql"))
                    using (StreamReader reader = new StreamReader(stream))
                    using (SQLiteCommand command = new SQLiteCommand(reader.ReadToEnd(), connection))
                    {
                        command.ExecuteNonQuery();
                    }
                    schemaCreated = true;
                }
            }
            return connection;
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection connection, string query, string[] keys, string[] values)
        {
            SQLiteCommand command = new SQLiteCommand(query, connection);
            if (keys != null && values != null)
            {
                for (int i = 0; i < keys.Length && i < values.Length; i++)
                {
                    string name = keys[i].StartsWith("@") ? keys[i] : "@" + keys[i];
                    command.Parameters.AddWithValue(name, values[i]);
                }
            }
            return command;
        }
    }
}
