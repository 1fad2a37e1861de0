/*
 * Exercises Databases against a new SQLite file in each test's own working folder, which
 * TestFolder creates and deletes. xUnit builds a new class instance for every test, so the
 * Databases made in the constructor exists before a test seeds rows straight into the file through
 * Seed and SeedRecord. Staff are added through AddNewKunden and read back by card or id. The tests
 * then check counts, record order and date filters, reasons, groups, monthly reports and backup
 * restore, mostly through string results such as "true" and "false".
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TimeXServerV._1._0._0;
using TimeXServerV._1._0._0.Classes;
using Xunit;

namespace TimeXServerV.Tests
{
    public class DatabasesTests : TestFolder
    {
        private readonly Databases db;

        public DatabasesTests()
        {
            db = new Databases();
        }

        /// <summary>
        /// Adds the same sample employee with only the card ID varying; the thirteen strings follow
        /// AddNewKunden's positional order, and the result is the text "true" or "false", not a
        /// bool.
        /// </summary>
        private string AddAnna(string cardID)
        {
            return db.AddNewKunden("Anna", "Berg", cardID, "pack://application:,,,/Images/placeholder.png", "Köchin", "false", "8", "160", "01.01.2024", "", "30", "30", "30");
        }

        [Fact]
        public void Staff_AreAddedFoundUpdatedAndDeleted()
        {
            // The id from the first read by card is what UpdateKunden and the later id lookups key
            // on.
            Assert.Equal("true", AddAnna("C1"));
            User anna = db.SelectKundenCS("C1");
            Assert.Equal(new[] { "Anna" }, db.SelectAllKunden().Select(u => u.vorname));

            // No status is passed to the update, so the status stays "false" as added; the
            // surname, the card (C1 to C2) and two numeric fields change.
            Assert.Equal("true", db.UpdateKunden("Anna", "Roth", anna.foto, "C2", anna.prof, anna.id, "6", "120", anna.firstdaywork, anna.lastdaywork, "28", "30", "30"));
            User updated = db.SelectKundenCSByID(anna.id);
            Assert.Equal(("Roth", "C2", "6", "28", "false"), (updated.nachname, updated.cardID, updated.dayHourTime, updated.urlaubLeft, updated.status));
            // updateUrlaubLeftUser changes only that field, and reading by the new card C2 also
            // proves the card change was stored.
            db.updateUrlaubLeftUser(anna.id, "25");
            Assert.Equal("25", db.SelectKundenCS("C2").urlaubLeft);

            // After deletion the id lookup gives null instead of throwing, and updating the
            // missing row answers "false".
            db.DeleteKunden(anna.id);
            Assert.Null(db.SelectKundenCSByID(anna.id));
            Assert.Empty(db.SelectAllKunden());
            Assert.Equal("false", db.UpdateKunden("Anna", "Roth", anna.foto, "C2", anna.prof, anna.id, "6", "120", "", "", "28", "30", "30"));
        }

        [Fact]
        public void AddNewKunden_RefusesATakenCardID()
        {
            // The second add with the same card is refused and leaves the row count at one.
            AddAnna("C1");
            Assert.Equal("false", AddAnna("C1"));
            Assert.Equal(1, db.CountAllKunden());
        }

        [Fact]
        public void CheckKundenData_IsFalseWhenARequiredFieldIsEmpty()
        {
            // Blanking only the last of the eight values is enough to make the check false.
            Assert.True(db.CheckKundenData("Anna", "Berg", "C1", "foto", "Köchin", "8", "160", "30"));
            Assert.False(db.CheckKundenData("Anna", "Berg", "C1", "foto", "Köchin", "8", "160", ""));
        }

        [Fact]
        public void Counts_FollowStatusAndCondition()
        {
            // Expected counts traced: two staff, one at work (status switched to "true"), one not,
            // two records, one Autologout, one terminal, and one reason, the Urlaub row present
            // from the start.
            AddAnna("C1");
            AddAnna("C2");
            Seed("UPDATE kunden SET status = ? WHERE cardID = ?", "true", "C2");
            SeedRecord("C1", "04.03.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "04.03.2024", "23:59:00", "Autologout");
            Seed("INSERT INTO clients (clientName, clientIP) VALUES (?, ?)", "Eingang", "127.0.0.1");

            int[] counts = { db.CountAllKunden(), db.CountAllOnWork(), db.CountAllOutWork(), db.CountAllBesuche(), db.CountAllAutolog(), db.CountAllClient(), db.CountAllGrunde() };
            Assert.Equal(new[] { 2, 1, 1, 2, 1, 1, 1 }, counts);
        }

        [Fact]
        public void SelectAllBesuche_GivesEveryRecordOldestFirstWithTheNames()
        {
            // X9 has no staff row, yet its record still comes back; its names interpolate as
            // nothing, which leaves the three spaces in the expected string.
            AddAnna("C1");
            SeedRecord("C1", "04.03.2024", "08:00:00", "Kommen");
            SeedRecord("X9", "04.03.2024", "09:00:00", "Kommen");

            IEnumerable<string> rows = db.SelectAllBesuche().Select(l => $"{l.cardID} {l.vorname} {l.nachname} {l.date} {l.time} {l.condition}");
            Assert.Equal(new[] { "C1 Anna Berg 04.03.2024 08:00:00 Kommen", "X9   04.03.2024 09:00:00 Kommen" }, rows);
        }

        [Fact]
        public void SelectAllBesuchetByDatePDF_GivesTheDayByTimeAndNullWhenNone()
        {
            // Only C1's two records of that day return, without the other day or card. "7:30" must
            // come before "12:00:00" although it sorts after it as text, so the order follows the
            // time value. A day without records gives null, not an empty list.
            SeedRecord("C1", "04.03.2024", "12:00:00", "Gehen");
            SeedRecord("C1", "04.03.2024", "7:30", "Kommen"); // an edited time, as AdminLogs stores it
            SeedRecord("C1", "05.03.2024", "08:00:00", "Kommen");
            SeedRecord("C2", "04.03.2024", "08:00:00", "Kommen");

            Assert.Equal(new[] { "7:30", "12:00:00" }, db.SelectAllBesuchetByDatePDF("C1", "04.03.2024").Select(l => l.time));
            Assert.Null(db.SelectAllBesuchetByDatePDF("C1", "06.03.2024"));
        }

        [Fact]
        public void SelectAllBesuchetByRangePDF_ComparesDatesWithBothBoundsIncluded()
        {
            // As text, 29.02. and 01.04. both lie between 01.03. and 31.03.
            SeedRecord("C1", "29.02.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "01.03.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "31.03.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "01.04.2024", "08:00:00", "Kommen");
            SeedRecord("C2", "15.03.2024", "08:00:00", "Kommen");

            // The same two records are expected with German or ISO bounds, so the bounds are read
            // as dates, not compared as raw text, and both ends are included.
            var march = new[] { "01.03.2024", "31.03.2024" };
            Assert.Equal(march, db.SelectAllBesuchetByRangePDF("C1", "01.03.2024", "31.03.2024").Select(l => l.date));
            Assert.Equal(march, db.SelectAllBesuchetByRangePDF("C1", "2024-03-01", "2024-03-31").Select(l => l.date));
        }

        [Fact]
        public void UpdateRecordTimeAndDate_ChangeTheRecord()
        {
            SeedRecord("C1", "04.03.2024", "08:00:00", "Kommen");
            // The record id is read back because SeedRecord inserts without returning it.
            string id = db.SelectAllBesuche()[0].id;
            db.UpdateRecordTime(id, "07:45:00");
            db.UpdateRecordDate(id, "05.03.2024");

            // Single also shows that both updates changed the row in place instead of adding
            // another.
            LogsModel log = db.SelectAllBesuche().Single();
            Assert.Equal(("05.03.2024", "07:45:00"), (log.date, log.time));
        }

        [Fact]
        public void UpdateClientName_RenamesTheTerminal()
        {
            Seed("INSERT INTO clients (clientName, clientIP) VALUES (?, ?)", "Terminal", "127.0.0.1");
            db.UpdateClientName(db.SelectAllClient().Single().id, "Eingang");
            Assert.Equal("Eingang", db.SelectAllClient().Single().clientName);
        }

        [Fact]
        public void Grunde_StartWithTheLockedUrlaubAndAreAddedAndDeleted()
        {
            // A new database already holds exactly one reason, Urlaub, with edittable "false".
            // Building a second Databases must not add it again, so the last reason after
            // AddGrunde is the new one, editable.
            GrundeClass urlaub = db.SelectAllGrunde().Single();
            Assert.Equal(("Urlaub", "false"), (urlaub.name, urlaub.edittable));
            db.AddGrunde("Krank");
            new Databases(); // a later start adds no second "Urlaub"
            GrundeClass krank = db.SelectAllGrunde().Last();
            Assert.Equal(("Krank", "true"), (krank.name, krank.edittable));

            db.DeleteGrunde(krank.id);
            Assert.Equal(new[] { "Urlaub" }, db.SelectAllGrunde().Select(g => g.name));
        }

        [Fact]
        public void EditGrunde_RenamesOnlyAnEditableReason()
        {
            db.AddGrunde("Krank");
            List<GrundeClass> grunde = db.SelectAllGrunde();
            // EditGrunde takes the stored edittable flag: with "false" it returns false and leaves
            // the name, with "true" it renames.
            Assert.False(db.EditGrunde("Ferien", grunde[0].id, grunde[0].edittable));
            Assert.True(db.EditGrunde("Arzt", grunde[1].id, grunde[1].edittable));
            Assert.Equal(new[] { "Urlaub", "Arzt" }, db.SelectAllGrunde().Select(g => g.name));
        }

        [Fact]
        public void Groupe_AreAddedAndDeleted()
        {
            db.AddGroupe("Groupe1");
            db.AddGroupe("Groupe2");
            // Deleting the first listed group leaves the second, so the list keeps insertion
            // order.
            db.DeleteGroupe(db.SelectAllGroupe()[0].id);
            Assert.Equal(new[] { "Groupe2" }, db.SelectAllGroupe().Select(g => g.name));
        }

        [Fact]
        public void Reports_AreMadePerMonthAndSavedWithTheirSheet()
        {
            // With no reports the lookup gives null. Reports of another employee id stay out, the
            // year filter keeps insertion order, and a new report has no sheet until UpdateReports
            // stores one.
            Assert.Null(db.SelectAllReportByKundenID("1"));
            db.AddReports("1", "2024", "Januar");
            db.AddReports("1", "2024", "Februar");
            db.AddReports("1", "2025", "Januar");
            db.AddReports("2", "2024", "Januar");
            Assert.Equal(new[] { "2024", "2024", "2025" }, db.SelectAllReportByKundenID("1").Select(r => r.year));
            List<Reports> year = db.SelectAllReportByKundenIDAndYears("1", "2024");
            Assert.Equal(new[] { "Januar", "Februar" }, year.Select(r => r.month));
            Assert.True(string.IsNullOrEmpty(year[1].dataTable));

            // The sheet is a JSON list of WorkDayStatus rows; reading it back must give the same
            // Kommt, Geht and Abwesenheit values, and an unknown report id gives null.
            string sheet = JsonConvert.SerializeObject(new[] { new WorkDayStatus("01", "Donnerstag", "08:00", "16:30", "00:30", "08:00", "Urlaub", "") });
            db.UpdateReports(year[1].id, "01.02.2024", "29.02.2024", "152:0", "8:00", "1", "0", sheet);
            Reports saved = db.SelectAllReportByReportID(year[1].id);
            Assert.Equal(("1", "0"), (saved.urlaubTake, saved.dontworktag));
            WorkDayStatus day = JsonConvert.DeserializeObject<List<WorkDayStatus>>(saved.dataTable).Single();
            Assert.Equal(("08:00", "16:30", "Urlaub"), (day.Kommt, day.Geht, day.Abwesenheit));
            Assert.Null(db.SelectAllReportByReportID("99"));
        }

        [Fact]
        public void RestoreBackUPForAdmin_GoesBackToTheLastBackup()
        {
            // The backup is taken after the first add, so restoring drops C2 and returns the staff
            // list to its backed-up state.
            AddAnna("C1");
            db.BackUPForAdmin();
            AddAnna("C2");
            db.RestoreBackUPForAdmin();
            Assert.Equal(new[] { "C1" }, db.SelectAllKunden().Select(u => u.cardID));
        }
    }
}
