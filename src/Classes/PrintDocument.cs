/*
 * Renders staff time records and card badges as PDFs with PDFsharp, writes each to a timestamped
 * file under Data/docs and returns its path. The four log methods get records through a Databases
 * instance, filter them by card, date range or both, and pass them with a title to PrintLogs.
 * PrintLogs lays out one row per record across A4 pages, and each page repeats the title and the
 * column names. The static constructor sets font resolution before it creates the two shared
 * fonts.
 */
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace TimeXServerV._1._0._0.Classes
{
    /// <summary>
    /// Builds the program's PDFs, saves each under Data/docs/ and returns its path.
    /// </summary>
    class PrintDocument
    {
        private const string DocsFolder = "Data/docs";
        private const double Margin = 40;
        private const double LineHeight = 16;
        private const double ColumnWidth = 86;
        private static readonly string[] Columns = { "Karten-ID", "Vorname", "Nachname", "Datum", "Zeit", "Status" };
        private static readonly XFont HeadingFont;
        private static readonly XFont TextFont;
        private readonly Databases db = new Databases();

        static PrintDocument()
        {
            // Windows' own fonts where there are any; elsewhere PDFsharp's fail-safe resolver still prints.
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            // The fail-safe resolver is set only when none is set yet, so a resolver assigned
            // elsewhere is kept.
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            HeadingFont = new XFont("Arial", 14, XFontStyleEx.Bold);
            TextFont = new XFont("Arial", 10);
        }

        public string PrintAllLogsKundenDateRange(string cardID, string start, string end)
        {
            return PrintLogs("Zeiten der Karte " + cardID + " vom " + start + " bis " + end, db.SelectAllBesuchetByRangePDF(cardID, start, end));
        }

        public string PrintAllLogsDateRange(string start, string end)
        {
            // InDateRange parses every stored date and both bounds, so a date that does not parse
            // throws and no PDF is made.
            return PrintLogs("Zeiten vom " + start + " bis " + end, db.SelectAllBesuche().Where(log => Databases.InDateRange(log.date, start, end)));
        }

        public string PrintAllLogsKunden(string cardID)
        {
            // Card IDs must match exactly, and records keep the oldest-first order of
            // SelectAllBesuche.
            return PrintLogs("Zeiten der Karte " + cardID, db.SelectAllBesuche().Where(log => log.cardID == cardID));
        }

        /// <summary>Every record, ordered by card.</summary>
        public string PrintAllLogsDemo()
        {
            return PrintLogs("Alle Zeiten nach Karte", db.SelectAllBesuche().OrderBy(log => log.cardID));
        }

        /// <summary>A one-page badge: the QR code, the card ID, and the photo when foto is a file that exists.</summary>
        public string PrintQRCode(BitmapSource qrCode, string foto, string cardID)
        {
            var document = new PdfDocument();
            PdfPage page = document.AddPage();
            page.Size = PageSize.A5;
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
            using (var png = new MemoryStream())
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(qrCode));
                encoder.Save(png);
                // The encoder leaves the stream at its end; it is rewound so FromStream reads the
                // PNG from its first byte.
                png.Position = 0;
                // The QR code fills 200 by 200 points from (40, 40). The card ID is drawn at y =
                // 270 and the photo at y = 290, both below it.
                graphics.DrawImage(XImage.FromStream(png), Margin, Margin, 200, 200);
                graphics.DrawString("Karten-ID: " + cardID, HeadingFont, XBrushes.Black, Margin, Margin + 230);
                // File.Exists is false for a null or empty path, so the badge is then made without
                // a photo.
                if (File.Exists(foto))
                    graphics.DrawImage(XImage.FromFile(foto), Margin, Margin + 250, 80, 80);
            }
            return Save(document, "QRCode");
        }

        /// <summary>A heading, then a line per record under the column names, on as many pages as it takes.</summary>
        private string PrintLogs(string title, IEnumerable<LogsModel> logs)
        {
            var document = new PdfDocument();
            document.Info.Title = title;
            XGraphics graphics = NewPage(document, title);
            // Title at y = 40, column names at 72, first record at 88.
            double y = Margin + 3 * LineHeight;
            foreach (LogsModel log in logs)
            {
                // The check runs before each row is drawn. On an A4 page of about 842 points, rows
                // fit while y stays at or below 802, so y runs from 88 to 792: 45 rows per page.
                if (y > graphics.PageSize.Height - Margin)
                {
                    graphics.Dispose();
                    graphics = NewPage(document, title);
                    y = Margin + 3 * LineHeight;
                }
                DrawRow(graphics, y, log.cardID, log.vorname, log.nachname, log.date, log.time, log.condition);
                y += LineHeight;
            }
            // With no records, the document holds just the one page with the title and column
            // names.
            graphics.Dispose();
            return Save(document, "Logs");
        }

        private static XGraphics NewPage(PdfDocument document, string title)
        {
            PdfPage page = document.AddPage();
            page.Size = PageSize.A4;
            XGraphics graphics = XGraphics.FromPdfPage(page);
            graphics.DrawString(title, HeadingFont, XBrushes.Black, Margin, Margin);
            DrawRow(graphics, Margin + 2 * LineHeight, Columns);
            return graphics;
        }

        private static void DrawRow(XGraphics graphics, double y, params string[] cells)
        {
            // Column i starts at 40 + 86·i, so the sixth column starts at 470. A null cell is
            // drawn as empty text.
            for (int i = 0; i < cells.Length; i++)
                graphics.DrawString(cells[i] ?? string.Empty, TextFont, XBrushes.Black, Margin + i * ColumnWidth, y);
        }

        private static string Save(PdfDocument document, string name)
        {
            Directory.CreateDirectory(DocsFolder);
            // The millisecond timestamp gives each PDF its own name unless two are saved within
            // the same millisecond.
            string path = Path.Combine(DocsFolder, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".pdf");
            document.Save(path);
            return path;
        }
    }
}
