using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// The program's SQLite database, Data/Database.db below the working directory. The clock-in terminals
    /// write their records into besuche and their own rows into clients of the same file. Ids are integer keys
    /// read back as text; every other column is text.
    /// </summary>
    class Databases
    {
        private const string DatabaseFile = "Data/Database.db";
        private const string BackupFile = "Data/Backup/Database.db";
        private const string SelectBesuche = "SELECT besuche.id, besuche.cardID, kunden.vorname, kunden.nachname, besuche.date, besuche.time, besuche.condition " +
            "FROM besuche LEFT JOIN kunden ON kunden.cardID = besuche.cardID ";

        public Databases()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DatabaseFile));
            Execute("CREATE TABLE IF NOT EXISTS kunden (id INTEGER PRIMARY KEY AUTOINCREMENT, vorname TEXT, nachname TEXT, cardID TEXT, foto TEXT, prof TEXT, status TEXT, " +
                "dayHourTime TEXT, monthHourTime TEXT, firstdaywork TEXT, lastdaywork TEXT, urlaubLeft TEXT, urlaubDefault TEXT, pauseTag TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS besuche (id INTEGER PRIMARY KEY AUTOINCREMENT, cardID TEXT, date TEXT, time TEXT, condition TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS clients (id INTEGER PRIMARY KEY AUTOINCREMENT, clientName TEXT, clientIP TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS grunde (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, edittable TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS groupe (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS reports (id INTEGER PRIMARY KEY AUTOINCREMENT, kundenID TEXT, year TEXT, month TEXT, startDate TEXT, endDate TEXT, " +
                "differenz TEXT, workedHours TEXT, urlaubTake TEXT, dontworktag TEXT, dataTable TEXT)");
            // PrintPDF counts vacation under this name, so it is there from the start and cannot be renamed.
            if (CountAllGrunde() == 0)
                Execute("INSERT INTO grunde (name, edittable) VALUES (?, ?)", "Urlaub", "false");
        }

        public int CountAllKunden() => Count("SELECT COUNT(*) FROM kunden");
        public int CountAllBesuche() => Count("SELECT COUNT(*) FROM besuche");
        public int CountAllClient() => Count("SELECT COUNT(*) FROM clients");
        public int CountAllGrunde() => Count("SELECT COUNT(*) FROM grunde");
        public int CountAllOnWork() => Count("SELECT COUNT(*) FROM kunden WHERE status = ?", "true");
        public int CountAllOutWork() => Count("SELECT COUNT(*) FROM kunden WHERE status = ?", "false");
        public int CountAllAutolog() => Count("SELECT COUNT(*) FROM besuche WHERE condition = ?", "Autologout");

        public List<User> SelectAllKunden() => Query<User>("SELECT * FROM kunden ORDER BY id");

        public User SelectKundenCS(string cardID) => Query<User>("SELECT * FROM kunden WHERE cardID = ?", cardID).FirstOrDefault();

        public User SelectKundenCSByID(string id) => Query<User>("SELECT * FROM kunden WHERE id = ?", id).FirstOrDefault();

        /// <summary>False when any of the fields that a new employee needs is empty.</summary>
        public bool CheckKundenData(string vorname, string nachname, string cardID, string foto, string prof, string dayHourTime, string monthHourTime, string urlaubDefault)
        {
            return !new[] { vorname, nachname, cardID, foto, prof, dayHourTime, monthHourTime, urlaubDefault }.Any(string.IsNullOrEmpty);
        }

        /// <summary>"true" when the employee was added; "false", adding nothing, when the card ID is taken.</summary>
        public string AddNewKunden(string vorname, string nachname, string cardID, string foto, string prof, string status, string dayHourTime, string monthHourTime,
            string firstdaywork, string lastdaywork, string urlaubLeft, string urlaubDefault, string pauseTag)
        {
            if (Count("SELECT COUNT(*) FROM kunden WHERE cardID = ?", cardID) > 0)
                return "false";
            Execute("INSERT INTO kunden (vorname, nachname, cardID, foto, prof, status, dayHourTime, monthHourTime, firstdaywork, lastdaywork, urlaubLeft, urlaubDefault, pauseTag) " +
                "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                vorname, nachname, cardID, foto, prof, status, dayHourTime, monthHourTime, firstdaywork, lastdaywork, urlaubLeft, urlaubDefault, pauseTag);
            return "true";
        }

        /// <summary>"true" when the row with that id was updated.</summary>
        public string UpdateKunden(string vorname, string nachname, string foto, string cardID, string prof, string id, string dayHourTime, string monthHourTime,
            string firstdaywork, string lastdaywork, string urlaubLeft, string urlaubDefault, string pauseTag)
        {
            int rows = Execute("UPDATE kunden SET vorname = ?, nachname = ?, foto = ?, cardID = ?, prof = ?, dayHourTime = ?, monthHourTime = ?, firstdaywork = ?, " +
                "lastdaywork = ?, urlaubLeft = ?, urlaubDefault = ?, pauseTag = ? WHERE id = ?",
                vorname, nachname, foto, cardID, prof, dayHourTime, monthHourTime, firstdaywork, lastdaywork, urlaubLeft, urlaubDefault, pauseTag, id);
            return rows > 0 ? "true" : "false";
        }

        public void DeleteKunden(string id) => Execute("DELETE FROM kunden WHERE id = ?", id);

        public void updateUrlaubLeftUser(string kundenID, string urlaubLeft) => Execute("UPDATE kunden SET urlaubLeft = ? WHERE id = ?", urlaubLeft, kundenID);

        /// <summary>Every record, oldest first.</summary>
        public List<LogsModel> SelectAllBesuche() => Query<LogsModel>(SelectBesuche + "ORDER BY besuche.id");

        /// <summary>The card's records of one day, by time; null when there are none.</summary>
        public List<LogsModel> SelectAllBesuchetByDatePDF(string cardID, string date)
        {
            List<LogsModel> logs = Query<LogsModel>(SelectBesuche + "WHERE besuche.cardID = ? AND besuche.date = ? ORDER BY besuche.id", cardID, date);
            // Times edited in AdminLogs may be stored without leading zeros, so they are ordered as times, not as text.
            return logs.Count == 0 ? null : logs.OrderBy(log => Convert.ToDateTime(log.time)).ToList();
        }

        /// <summary>The card's records whose date lies between start and end, both included.</summary>
        public List<LogsModel> SelectAllBesuchetByRangePDF(string cardID, string start, string end)
        {
            return Query<LogsModel>(SelectBesuche + "WHERE besuche.cardID = ? ORDER BY besuche.id", cardID)
                .Where(log => InDateRange(log.date, start, end)).ToList();
        }

        /// <summary>
        /// Dates are stored in the machine's short date pattern, which does not sort as text, and callers hand
        /// either that pattern or yyyy-MM-dd; all are parsed in the current culture and compared as dates.
        /// </summary>
        internal static bool InDateRange(string date, string start, string end)
        {
            DateTime day = DateTime.Parse(date, CultureInfo.CurrentCulture);
            return day >= DateTime.Parse(start, CultureInfo.CurrentCulture) && day <= DateTime.Parse(end, CultureInfo.CurrentCulture);
        }

        public void UpdateRecordTime(string id, string time) => Execute("UPDATE besuche SET time = ? WHERE id = ?", time, id);

        public void UpdateRecordDate(string id, string date) => Execute("UPDATE besuche SET date = ? WHERE id = ?", date, id);

        public List<Client> SelectAllClient() => Query<Client>("SELECT id, clientName, clientIP FROM clients ORDER BY id");

        public void UpdateClientName(string id, string clientName) => Execute("UPDATE clients SET clientName = ? WHERE id = ?", clientName, id);

        public List<GrundeClass> SelectAllGrunde() => Query<GrundeClass>("SELECT id, name, edittable FROM grunde ORDER BY id");

        public void AddGrunde(string name) => Execute("INSERT INTO grunde (name, edittable) VALUES (?, ?)", name, "true");

        public void DeleteGrunde(string id) => Execute("DELETE FROM grunde WHERE id = ?", id);

        /// <summary>True when the reason was renamed; false for a locked one.</summary>
        public bool EditGrunde(string name, string id, string edittable)
        {
            return edittable == "true" && Execute("UPDATE grunde SET name = ? WHERE id = ? AND edittable = ?", name, id, "true") > 0;
        }

        public List<GroupeClass> SelectAllGroupe() => Query<GroupeClass>("SELECT id, name FROM groupe ORDER BY id");

        public void AddGroupe(string name) => Execute("INSERT INTO groupe (name) VALUES (?)", name);

        public void DeleteGroupe(string id) => Execute("DELETE FROM groupe WHERE id = ?", id);

        public void AddReports(string kundenID, string year, string month) => Execute("INSERT INTO reports (kundenID, year, month) VALUES (?, ?, ?)", kundenID, year, month);

        /// <summary>The employee's reports; null when there are none.</summary>
        public List<Reports> SelectAllReportByKundenID(string kundenID)
        {
            List<Reports> reports = Query<Reports>("SELECT * FROM reports WHERE kundenID = ? ORDER BY id", kundenID);
            return reports.Count == 0 ? null : reports;
        }

        public List<Reports> SelectAllReportByKundenIDAndYears(string kundenID, string year) =>
            Query<Reports>("SELECT * FROM reports WHERE kundenID = ? AND year = ? ORDER BY id", kundenID, year);

        public Reports SelectAllReportByReportID(string id) => Query<Reports>("SELECT * FROM reports WHERE id = ?", id).FirstOrDefault();

        public void UpdateReports(string id, string startDate, string endDate, string differenz, string workedHours, string urlaubTake, string dontworktag, string dataTable)
        {
            Execute("UPDATE reports SET startDate = ?, endDate = ?, differenz = ?, workedHours = ?, urlaubTake = ?, dontworktag = ?, dataTable = ? WHERE id = ?",
                startDate, endDate, differenz, workedHours, urlaubTake, dontworktag, dataTable, id);
        }

        /// <summary>Copies the database file into Data/Backup/.</summary>
        public void BackUPForAdmin()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(BackupFile));
            File.Copy(DatabaseFile, BackupFile, true);
        }

        /// <summary>Copies the backup back over the database file.</summary>
        public void RestoreBackUPForAdmin() => File.Copy(BackupFile, DatabaseFile, true);

        private static TResult Run<TResult>(string sql, object[] values, Func<SQLiteCommand, TResult> run)
        {
            using (var connection = new SQLiteConnection("Data Source=" + DatabaseFile))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                foreach (object value in values)
                    command.Parameters.Add(new SQLiteParameter { Value = value });
                return run(command);
            }
        }

        private int Execute(string sql, params object[] values) => Run(sql, values, command => command.ExecuteNonQuery());

        private int Count(string sql, params object[] values) => Run(sql, values, command => Convert.ToInt32(command.ExecuteScalar()));

        /// <summary>Reads each row into a new T, every column into the string property of its name.</summary>
        private List<T> Query<T>(string sql, params object[] values) where T : new()
        {
            return Run(sql, values, command =>
            {
                var rows = new List<T>();
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                            typeof(T).GetProperty(reader.GetName(i))?.SetValue(row, reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }
    }
}
