/*
 * Shows all visit log records from the database in an editable grid and writes edits to the date
 * and time columns back to it. The grid is reloaded through RefreshGridAdminLog on load and after
 * every cell edit, so it reflects what the database holds. Before saving, time text is checked
 * against a minutes:seconds or hours:minutes:seconds pattern, and date text against the current
 * culture's short date pattern.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// Interaktionslogik für AdminLogs.xaml
    /// </summary>
    public partial class AdminLogs : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// This view uses its own Databases instance, unlike the other views, which share
        /// MainWindow.Db.
        /// </summary>
        private readonly Databases db = new Databases();
        private List<LogsModel> logsfiles = new List<LogsModel>();
        private double size = 0.0;
        string sysFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public AdminLogs(double Size)
        {
            this.InitializeComponent();
            // Grid height is the passed size less 110, so 800 becomes 690. It is applied in
            // UserControl_Loaded.
            this.size = Size - 110;

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshGridAdminLog();
            AdminLogsDataTable.Height = size;
        }

        private bool NumberValidationTextBox(string Data)
        {
            // Accepts m:ss or mm:ss with minutes 0–59, or h:mm:ss up to 99 hours with minutes and
            // seconds 0–59, each part one or two digits. For example, "7:05" and "12:30:00" pass,
            // but "60:00" fails because 6 cannot start a two-digit minute.
            Regex regex = new Regex(@"(^([0-5]?[0-9]):([0-5]?[0-9]))$|^(([0-9]?[0-9]):([0-5]?[0-9]):([0-5]?[0-9])$)");
            Console.WriteLine(@"/(?:[01]\d|2[0123]):(?:[012345]\d):(?:[012345]\d)/");
            return regex.IsMatch(Data);
        }

        private bool DateValidationTextBox(string Data)
        {
            DateTime result;
            // The text must follow sysFormat exactly. Any mismatch returns false instead of
            // throwing.
            var res = DateTime.TryParseExact(Data, sysFormat,CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return res;
        }

        private void AdminLogsDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            LogsModel selectedPage = (LogsModel)AdminLogsDataTable.SelectedItem;
            DataRowView rowView = e.Row.Item as DataRowView;
            int colIndex = e.Column.DisplayIndex;
            int rowIndex = e.Row.GetIndex();

            // Columns are chosen by display index: 5 is time and 4 is date. Edits in any other
            // column are not saved.
            if (colIndex == 5)
            {
                var textBox = e.EditingElement as TextBox;
                var column = e.Column;

                Boolean status = NumberValidationTextBox(textBox.Text.ToString());

                if (status == false)
                {
                    MainWindow.ToastMessageError("Zeitformat beachten 00:00:00");
                }
                else
                {
                    MainWindow.ToastMessageSuccess("Zeit ist aktualisiert");
                    db.UpdateRecordTime(selectedPage.id, textBox.Text.ToString());
                }

            }
            else
            if (colIndex == 4)
            {
                var textBox = e.EditingElement as TextBox;
                var column = e.Column;

                Boolean status = DateValidationTextBox(textBox.Text.ToString());

                if (status == false)
                {
                    MainWindow.ToastMessageError("Datumformat beachten "+ sysFormat);
                }
                else
                {
                    MainWindow.ToastMessageSuccess("Datum ist aktualisiert");
                    db.UpdateRecordDate(selectedPage.id, textBox.Text.ToString());
                }
            }
            else
            {
                MainWindow.ToastMessageError("Nur Zeit-Feld kann Bearbeited werden");
            }
           // Runs after every edit, whether it was saved or not, so rejected text is replaced by
           // the stored value.
           RefreshGridAdminLog();
        }

        private void RefreshGridAdminLog()
        {
            logsfiles = db.SelectAllBesuche();

            // If the query returns null, the grid keeps its previous items.
            if (logsfiles != null)
            {
                // Rows are shown in the reverse of the order the query returns them.
                logsfiles.Reverse();
                AdminLogsDataTable.ItemsSource = logsfiles;
            }
        }

 
    }
}
