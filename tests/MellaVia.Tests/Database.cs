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
        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mellavia-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            Create(dir + "bunker.db", "bunkerBD.sql");
            Create(dir + "user.db", "userBD.sql");
            return dir;
        }

        private static void Create(string file, string schema)
        {
            string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", schema));
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + file))
            using (SQLiteCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
