/*
 * Checks the PDFs that PrintDocument writes by reading each page's words back with PdfPig and
 * comparing them as text. The constructor adds one named employee on C1 and four records: C1 on
 * the day before, inside and after March, and C2 inside March without a staff row. Each print
 * method returns the path of the file it wrote.
 */
using System.IO;
using System.Linq;
using TimeXServerV._1._0._0;
using TimeXServerV._1._0._0.Classes;
using Xunit;

namespace TimeXServerV.Tests
{
    public class PrintDocumentTests : TestFolder
    {
        private readonly PrintDocument printDocument;

        public PrintDocumentTests()
        {
            new Databases().AddNewKunden("Anna", "Berg", "C1", "foto", "Köchin", "false", "8", "160", "", "", "30", "30", "30");
            SeedRecord("C2", "01.03.2024", "09:00:00", "Kommen");
            SeedRecord("C1", "29.02.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "01.03.2024", "08:00:00", "Kommen");
            SeedRecord("C1", "01.04.2024", "16:00:00", "Gehen");
            printDocument = new PrintDocument();
        }

        /// <summary>The words of each page, a page a line.</summary>
        private static string[] Pages(string path)
        {
            // Besides reading the pages, checks that the file was written into Data/docs under the
            // test's own folder.
            Assert.Equal(Path.GetFullPath("Data/docs"), Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
                return pdf.GetPages().Select(page => string.Join(" ", page.GetWords().Select(word => word.Text))).ToArray();
        }

        [Fact]
        public void PrintAllLogsKundenDateRange_PrintsTheCardsRecordsOfTheRange()
        {
            // Only C1's record inside the range appears, and the heading shows the bounds as
            // passed, in ISO form.
            string text = Pages(printDocument.PrintAllLogsKundenDateRange("C1", "2024-03-01", "2024-03-31")).Single();
            Assert.StartsWith("Zeiten der Karte C1 vom 2024-03-01 bis 2024-03-31 Karten-ID Vorname Nachname Datum Zeit Status", text);
            Assert.EndsWith("Status C1 Anna Berg 01.03.2024 08:00:00 Kommen", text);
        }

        [Fact]
        public void PrintAllLogsDateRange_PrintsEveryCardsRecordsOfTheRange()
        {
            string text = Pages(printDocument.PrintAllLogsDateRange("01.03.2024", "31.03.2024")).Single();
            // C2's record, seeded first, precedes C1's earlier-timed one, and its missing name
            // adds no words.
            Assert.EndsWith("Status C2 01.03.2024 09:00:00 Kommen C1 Anna Berg 01.03.2024 08:00:00 Kommen", text);
        }

        [Fact]
        public void PrintAllLogsKunden_PrintsAllOfTheCardsRecords()
        {
            string text = Pages(printDocument.PrintAllLogsKunden("C1")).Single();
            // All three C1 records appear, across both edges of March, in date order.
            Assert.EndsWith("Status C1 Anna Berg 29.02.2024 08:00:00 Kommen C1 Anna Berg 01.03.2024 08:00:00 Kommen C1 Anna Berg 01.04.2024 16:00:00 Gehen", text);
        }

        [Fact]
        public void PrintAllLogsDemo_PrintsEveryRecordByCardOnAsManyPagesAsItTakes()
        {
            // A hundred C0 records plus the four seeded make 104 rows, spread over three pages
            // that each repeat the heading; C0 comes first and C2 last, so rows are grouped by
            // card.
            for (int i = 0; i < 100; i++)
                SeedRecord("C0", "02.03.2024", "10:00:00", "Kommen");

            string[] pages = Pages(printDocument.PrintAllLogsDemo());
            Assert.Equal(3, pages.Length);
            Assert.All(pages, page => Assert.StartsWith("Alle Zeiten nach Karte Karten-ID", page));
            string words = string.Join(" ", pages);
            Assert.Equal(100, words.Split(' ').Count(word => word == "C0"));
            Assert.EndsWith("C1 Anna Berg 01.04.2024 16:00:00 Gehen C2 01.03.2024 09:00:00 Kommen", words);
        }
    }
}
