/*
 * Visit log view: the constructor loads all visits from the shared database, the Loaded handler
 * binds them to the grid and sizes it, and a refresh button reloads them. The PDF buttons pick a
 * print method on the print helper from which of card number, start date and end date are filled,
 * turning the dates into year-month-day text first.
 */
using Pretty;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TimeXServerV._1._0._0.Classes;
using System.Linq;
using System.Globalization;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für Logs.xaml
    /// </summary>
    public partial class Logs : UserControl
    {
        private double size;
        private Databases db = MainWindow.Db;
        private List<LogsModel> logsfiles = new List<LogsModel>();
        private PrintDocument printDocument = new PrintDocument();
        private string sysFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        public Logs(double Size)
        {
            InitializeComponent();
            logsfiles = db.SelectAllBesuche();
            // Reverses in place, so the grid lists rows in the opposite order to the query's; the
            // null check skips this when the query returns no list.
            if (logsfiles != null) logsfiles.Reverse();
            size = Size - 110;
        }
        private void RefreshGrid(object sender, RoutedEventArgs e)
        {
            logsfiles = db.SelectAllBesuche();
            logsfiles.Reverse();
            // Assigning the new list to ItemsSource is what makes the grid show the reloaded rows.
            LogsDataTable.ItemsSource = logsfiles;
            MainWindow.ToastMessageSuccess("Logs aktualisiert");
        }
       
        private void CustomPDF(object sender, RoutedEventArgs e)
        {
            var kund = KundenCard.Text;
            var start = StartDate.Text;
            var end = EndDate.Text;

            // Both dates and a card print that customer's range, both dates alone print the range,
            // and a card alone prints all of that customer's logs; every other mix, such as one
            // date only or all three empty, ends in one of the two error boxes below.
            if (!string.IsNullOrEmpty(start) && !string.IsNullOrEmpty(end) && !string.IsNullOrEmpty(kund))
            {  
                printDocument.PrintAllLogsKundenDateRange(kund, formatDateForBD(start), formatDateForBD(end));
            }
            else if (!string.IsNullOrEmpty(start) && !string.IsNullOrEmpty(end) && string.IsNullOrEmpty(kund))
            {
                printDocument.PrintAllLogsDateRange(formatDateForBD(start), formatDateForBD(end));
            }
            else if (string.IsNullOrEmpty(start) && string.IsNullOrEmpty(end) && !string.IsNullOrEmpty(kund))
            {
                printDocument.PrintAllLogsKunden(kund);
            }
            else if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end) && !string.IsNullOrEmpty(kund))
            {
                var resault = PrettyMessageBox.Show(
                    "Please fill some fields",
                    "End or Start day missing",
                    ImageOptions.ShieldError,
                    ButtonOptions.Ok, "");
            }
            else if (string.IsNullOrEmpty(kund) && string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end))
            {
                var resault = PrettyMessageBox.Show(
                    "Please fill some fields",
                    "End or Start day missing",
                    ImageOptions.ShieldError,
                    ButtonOptions.Ok, "");
            }
        }
        public string formatDateForBD(string date)
        {
            // Parses with the current culture, so the text must match its date order, and
            // unparsable text throws FormatException; the result is zero-padded year-month-day
            // text.
            DateTime fomatedDate = Convert.ToDateTime(date);
            string formatForBDs = fomatedDate.ToString("yyyy-MM-dd");
            return formatForBDs;

        }
        private void AllLogsPDF(object sender, RoutedEventArgs e)
        {
            printDocument.PrintAllLogsDemo();
        }

        private BitmapImage LoadDefaultImageKunden(string imageLocation)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new System.Uri(imageLocation, UriKind.Absolute);
            bitmap.EndInit();

            return bitmap;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LogsDataTable.ItemsSource = logsfiles;
            LogsDataTable.Height = size;
        }

        private void CalendarClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
