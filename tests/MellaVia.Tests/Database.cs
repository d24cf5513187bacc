using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellaVia.Tests
{
    /// <summary>
    /// Gives each test fresh bunkerBD and userBD files made from the shipped schema, in the folder
    /// that |DataDirectory| names.
    /// </summary>
    public static class Database
    {
        public static void Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mellavia-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            Execute("bunker.db", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "bunkerBD.sql")));
            Execute("user.db", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "userBD.sql")));
        }

        /// <summary>
        /// Runs SQL on a database file of the current folder.
        /// </summary>
        public static void Execute(string file, string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.GetData("DataDirectory") + file))
            using (SQLiteCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
