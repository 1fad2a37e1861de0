using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;

namespace TimeXServerV.Tests
{
    /// <summary>
    /// Runs each test in a new working directory, where the program keeps its Data/ folder, under German dates:
    /// their short pattern (dd.MM.yyyy) does not sort as text.
    /// </summary>
    public abstract class TestFolder : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;

        protected TestFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "timex-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = previousDirectory;
            Thread.CurrentThread.CurrentCulture = previousCulture;
            Directory.Delete(folder, true);
        }

        /// <summary>Writes rows the way the clock-in terminals do, straight into the database file.</summary>
        protected static void Seed(string sql, params object[] values)
        {
            using (var connection = new SQLiteConnection("Data Source=Data/Database.db"))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                foreach (object value in values)
                    command.Parameters.Add(new SQLiteParameter { Value = value });
                command.ExecuteNonQuery();
            }
        }

        protected static void SeedRecord(string cardID, string date, string time, string condition)
        {
            Seed("INSERT INTO besuche (cardID, date, time, condition) VALUES (?, ?, ?, ?)", cardID, date, time, condition);
        }
    }
}
