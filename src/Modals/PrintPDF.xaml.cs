/*
 * Shows one user's monthly time report in a window, from which it can be saved back to the
 * database, rendered to a PNG file or printed. The constructor loads the report and the user
 * through the shared MainWindow.Db and derives the month's first and last day from the stored
 * month name and year. It then calls LoadData, which queries the clock logs one day at a time to
 * build a row per day and the month's worked and outstanding hours. When the report already holds
 * a saved JSON table, that table replaces the computed rows in the grid. The reason combo boxes in
 * the grid keep the vacation and missed-day counters that SavePDF writes back.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TimeXServerV._1._0._0;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0.Modals
{
    /// <summary>
    /// Interaction logic for PrintPDF.xaml
    /// </summary>
    public partial class PrintPDF : Window
    {
        /// <summary>
        /// Midnight of the report month's first day. Together with LastDayMonth it bounds the day
        /// loop in LoadData and the range that SavePDF stores.
        /// </summary>
        DateTime FirstDayMonth;
        /// <summary>
        /// Rows built by LoadData, one per calendar day. The grid shows them only when the report
        /// has no saved table.
        /// </summary>
        List<WorkDayStatus> workDayStatuses = new List<WorkDayStatus>();
        private User user = new User();
        List<LogsModel> logsModel = new List<LogsModel>();
        string NeedWorkHourMonth;
        string NeedWorkHourDay;

        /// <summary>
        /// The month's worked time, as last set by LoadData.
        /// </summary>
        TimeSpan WorkingHourMonth;
        Databases db = MainWindow.Db;
        private ArrayList ArrayList = new ArrayList();
        DateTime LastDayMonth;
        string[] listGrunde;
        DateTime dCalcDate = DateTime.Now;
        int allDayMIss = 0;
        string imageLocation = "pack://application:,,,/Images/";
        DateTime firstDayWeek;
        DateTime lastDayWeek;
        /// <summary>
        /// dayMiss counts days with a non-empty reason other than "Urlaub", and daySick counts days
        /// marked "Urlaub". Both are seeded from a saved report and then changed by
        /// grundCombo_SelectionChanged.
        /// </summary>
        int dayMiss = 0;
        int daySick = 0;
        TimeXServerV._1._0._0.Classes.Reports reports;
        /// <summary>
        /// Required month hours minus worked hours; a negative value means overtime.
        /// </summary>
        TimeSpan tsresult;
        /// <summary>
        /// Vacation count stored on the report at load time. SavePDF charges only the change
        /// against this baseline to the user's remaining vacation.
        /// </summary>
        int dayUrlaubTakeFromDB;
        /// <summary>
        /// Short date pattern of the current culture. Every date string sent to the database uses
        /// it, so those strings follow the machine's regional settings.
        /// </summary>
        string sysFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        List<GrundeClass> grundeList = new List<GrundeClass>();
        private string UserID;
        private string UserCardID;
        private string ReportID;

        /// <summary>
        /// ID selects the report, kundenCardID the card whose logs are read, and kundenID the user
        /// whose data is shown. Everything is loaded here, so the window is filled before it is
        /// shown.
        /// </summary>
        public PrintPDF(string ID, string kundenCardID, string kundenID)
        {
            InitializeComponent();
            ReportID = ID;
            UserCardID = kundenCardID;
            UserID = kundenID;
            reports = db.SelectAllReportByReportID(ReportID);

            // The stored month is parsed as a full month name of the current culture, e.g. "March"
            // gives 3 under an English culture. A name in another language throws FormatException.
            var month = DateTime.ParseExact(reports.month, "MMMM", System.Globalization.CultureInfo.CurrentCulture).Month;
            var year = DateTime.ParseExact(reports.year, "yyyy", System.Globalization.CultureInfo.CurrentCulture).Year;
            FirstDayMonth = new DateTime(year, month, 1);

            // An empty vacation value counts as zero; any other value must be an integer or
            // int.Parse throws.
            if (string.IsNullOrEmpty(reports.urlaubTake))
            {
                dayUrlaubTakeFromDB = 0;
            }
            else
            {
                dayUrlaubTakeFromDB = int.Parse(reports.urlaubTake);
            }

            // One month ahead minus one day gives the month's last day, e.g. the 29th for February
            // in a leap year.
            LastDayMonth = FirstDayMonth.AddMonths(1).AddDays(-1);

            logsModel = db.SelectAllBesuchetByRangePDF(UserCardID, FirstDayMonth.ToString(sysFormat), LastDayMonth.ToString(sysFormat));

            #region "Count days in month all" 
            TimeXServerV._1._0._0.Classes.Reports allReport = db.SelectAllReportByReportID(UserID);


            // Binds the field list that LoadData fills further down. Because that also happens in
            // the constructor, the rows exist before the grid first renders.
            PersonalDataTable.ItemsSource = workDayStatuses;

            #endregion

            user = db.SelectKundenCSByID(UserID);

            if (string.IsNullOrEmpty(reports.dataTable))
            {
            }
            else
            {

                // This local list shadows the field, so a saved table replaces the grid rows.
                // LoadData still fills the field list and recomputes the hour labels from the
                // logs.
                List<WorkDayStatus> workDayStatuses = JsonConvert.DeserializeObject<List<WorkDayStatus>>(reports.dataTable);

                PersonalDataTable.ItemsSource = workDayStatuses;
                urlaubTake.Text = reports.urlaubTake;
                // The counters resume from the saved values, so later reason changes adjust them
                // instead of starting over. dontworktag and urlaubTake must both hold integers
                // here.
                dayMiss = int.Parse(reports.dontworktag);
                TagenDontWork.Text = reports.dontworktag;
                daySick = int.Parse(reports.urlaubTake);
            }


            DatumEnd.Text = LastDayMonth.ToShortDateString();
            MonthName.Content = reports.month;
            DatumStart.Text = FirstDayMonth.ToShortDateString();
            MonthTime.Text = user.monthHourTime;
            NeedWorkHourMonth = user.monthHourTime;
            NeedWorkHourDay = user.dayHourTime;
            DayTime.Text = user.dayHourTime;
            FirstLastName.Text = user.nachname + " " + user.vorname;
            Personalnummer.Text = user.cardID;
            // Weekdays between the first and last day inclusive, shown in the double's default
            // text form.
            ArbeitStage.Text = GetBusinessDays(FirstDayMonth,LastDayMonth).ToString();
            StudenProMonth.Text = user.monthHourTime + ":00";

            // Passes the month bounds and the user's hour targets. LoadData overwrites the monthly
            // hour labels set elsewhere.
            LoadData(FirstDayMonth, LastDayMonth, user.cardID, user.monthHourTime, user.dayHourTime);

        }


        /// <summary>
        /// Convert.ToDateTime reads the string in the current culture, so the input must match that
        /// format. The result is always zero-padded year-month-day.
        /// </summary>
        public string formatDateForBD(string date)
        {

            var formatDate = Convert.ToDateTime(date);

            var format = formatDate.ToString("yyyy-MM-dd");
            return format;

        }

        /// <summary>
        /// Counts Monday to Friday days with both ends inclusive, using the full-week formula plus
        /// two weekend corrections. A 31-day span starting on a Friday (5) and ending on a Sunday
        /// (0) has 30 days between its ends: (30*5 - (5-0)*2) / 7 = 20, plus 1 gives 21, with no
        /// correction.
        /// </summary>
        public double GetBusinessDays(DateTime firstDay,DateTime lastDay)
        {
            DateTime st = firstDay;
            DateTime end = lastDay;

            double totalDays = 1 + ((end - st).TotalDays * 5 - (((int)st.DayOfWeek - (int)end.DayOfWeek) * 2)) / 7;

            // The formula counts one day too many when the end falls on a Saturday or the start on
            // a Sunday, so each case takes one off.
            if (end.DayOfWeek == DayOfWeek.Saturday) totalDays--;
            if (st.DayOfWeek == DayOfWeek.Sunday) totalDays--;

            return totalDays;

        }

        /// <summary>
        /// Walks the range one day at a time and appends a row per day to workDayStatuses. It adds
        /// each day's worked time to a month total and refreshes the balance labels from it.
        /// MustWorkTime is the monthly target in hours.
        /// </summary>
        private void LoadData(DateTime date, DateTime endDate, string ID, string MustWorkTime, string DayWorkHourDefault)
        {
            TimeSpan total = new TimeSpan(0, 0, 0);
            for(; date <= endDate; date = date.AddDays(1))
            {

                // One database query per day.
                List<LogsModel> logsModelObj = db.SelectAllBesuchetByDatePDF(ID, date.ToString(sysFormat));

                string start = null;
                string end = null;
                string firstStart = string.Empty;
                string lastEnd = string.Empty;
                string arbeitBruot = string.Empty;
                string totalString = string.Empty;
                List<string> list = new List<string>();
                List<TimeSpan> timeSpans = new List<TimeSpan>();

                // A null result yields a row with only the day number and weekday name. If no day
                // in the range has logs, the month labels keep their previous text.
                if (logsModelObj == null)
                {
                    workDayStatuses.Add(new WorkDayStatus(date.ToString("dd"), date.ToString("dddd"), "", "","","", "", ""));
                }
                else
                {
                    // Index of the last log. Only a non-"Kommen" entry at that index sets the end
                    // time, so a day ending on a "Kommen" shows no end.
                    int count = logsModelObj.Count - 1;
                    int i = 0;
                    bool firstLog = true;
                    foreach (LogsModel logs in logsModelObj)
                    {
           
                        // Every entry goes into list as HH:mm, whatever its state, in the order
                        // the query returns. The pair sums below depend on that order.
                        if (logs.condition == "Kommen")
                        {
                            list.Add(Convert.ToDateTime(logs.time).ToString("HH:mm"));
                            firstStart = Convert.ToDateTime(logs.time).ToString("HH:mm");
                            if (firstLog)
                            {
                                // start keeps the first "Kommen" of the day.
                                start = Convert.ToDateTime(logs.time).ToString("HH:mm");

                                firstLog = false;
                            }
                        }
                        else
                        {
                            list.Add(Convert.ToDateTime(logs.time).ToString("HH:mm"));
                            lastEnd = Convert.ToDateTime(logs.time).ToString("HH:mm");
                            if (i == count)
                            {
                                end = Convert.ToDateTime(logs.time).ToString("HH:mm");


                            }
                        }
                        i++;
                    }

                    TimeSpan ArbeiteBruot = new TimeSpan(0, 0, 0);
                    TimeSpan TotalInHours = new TimeSpan(0, 0, 0);

                    var datap = list.ToArray();
                    int conunt = System.Linq.Enumerable.Count(list);
                    // k advances by two per pass, summing list[1]-list[0], list[3]-list[2] and so
                    // on. For example, 08:00, 12:00, 12:30, 16:30 gives 4:00 + 4:00 = 8:00, and an
                    // odd trailing entry is left out. Convert.ToDateTime puts each time on the
                    // same date, so only the time of day matters.
                    for (int k = 0; k + 1 < datap.Length; k++)
                    {
                        TotalInHours += Convert.ToDateTime(datap[k + 1]) - Convert.ToDateTime(datap[k]);
                        total += Convert.ToDateTime(datap[k + 1]) - Convert.ToDateTime(datap[k]);
                        k++;
                    }
                    if (list.Count >= 2)
                    {
                        // Dropping the first and last entries shifts the pairing onto the gaps
                        // between sessions. With the times above, 12:00 and 12:30 remain, giving a
                        // 0:30 break.
                        list.RemoveAt(list.Count - 1);
                        list.RemoveAt(0);
                    }
                    for (int d = 0; d + 1 < list.ToArray().Length; d++)
                    {
                        ArbeiteBruot += Convert.ToDateTime(list.ToArray()[d + 1]) - Convert.ToDateTime(list.ToArray()[d]);

                        d++;
                    }

                    // hh\:mm shows only hours within a day, which is enough for one day's values.
                    workDayStatuses.Add(new WorkDayStatus(date.ToString("dd"), date.ToString("dddd"), start, end, ArbeiteBruot.ToString(@"hh\:mm"),TotalInHours.ToString(@"hh\:mm"), "", ""));

                    // These labels are rewritten on every day that has logs, so the last such day
                    // leaves the month's totals, in whole hours and minutes, e.g. 170:00.
                    StudenProMonthWork.Text = ((int)total.TotalHours).ToString() + ":" + total.Minutes.ToString("00");

                    string totalStudenProMonthWork = total.ToString(@"hh\:mm");

                    // MustWorkTime is read as a number of hours in the current culture, e.g. "160"
                    // gives 160:00.
                    TimeSpan mustHourWork = TimeSpan.FromHours(Convert.ToDouble(MustWorkTime));

                    // With 160:00 required and 165:05 worked, the result is -5:05.
                    tsresult = mustHourWork - total;

                    WorkingHourMonth = total;

                    // Hours still to work, with zero-padded minutes; overtime shows as a negative
                    // balance, e.g. -5:05.
                    StudenDifferent.Text = (tsresult < TimeSpan.Zero ? "-" : "") + ((int)tsresult.Duration().TotalHours).ToString() + ":" + tsresult.Duration().Minutes.ToString("00");
                }

            }

        }



        /// <summary>
        /// Returns a new empty list; nothing is added to it.
        /// </summary>
        private List<WorkDayStatus> addRowToTable()
        {
            List<WorkDayStatus> workDayStatuses = new List<WorkDayStatus>() ;
            return workDayStatuses;
           
        }

        /// <summary>
        /// Yields the row containers the grid has generated for its items. An item without a
        /// generated container, such as one scrolled out of a virtualized grid, is skipped.
        /// </summary>
        public IEnumerable<DataGridRow> GetDataGridRows(DataGrid grid)
        {
            var itemsSource = grid.ItemsSource as IEnumerable;
            if (null == itemsSource) yield return null;
            foreach (var item in itemsSource)
            {
                var row = grid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                if (null != row) yield return row;
            }
        }

        /// <summary>
        /// Builds a table with one column per public instance property, named after that property
        /// and typed as string by default, and one row per item with values in property order.
        /// Json.NET writes a DataTable as an array of objects keyed by column name. That is why the
        /// JSON SavePDF stores reads back as List&lt;WorkDayStatus&gt; in the constructor.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            var tb = new DataTable(typeof(T).Name);

            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var prop in props)
            {
                tb.Columns.Add(prop.Name);
            }

            foreach (var item in items)
            {

                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }
            return tb;
        }

        /// <summary>
        /// Stores the grid in the report: the rows as JSON, the month range, and the balance,
        /// worked-hours, vacation and missed-day texts. urlaubTake.Text must hold an integer.
        /// </summary>
        private void SavePDF(object sender, RoutedEventArgs e)
        {
            var observeableArray = new List<WorkDayStatus>(PersonalDataTable.ItemsSource as IEnumerable<WorkDayStatus>);
            DataTable dt = ToDataTable<WorkDayStatus>(observeableArray);
            string jsonProduct = JsonConvert.SerializeObject(dt);
            Debug.WriteLine(jsonProduct);




            // Only the change since load is charged: loaded with 2, now 5 and 20 left gives 20 - 3
            // = 17. Neither the baseline nor user.urlaubLeft is updated here, so saving again with
            // the same count writes 17 again.
            int totalgetDayUrlaub = int.Parse(urlaubTake.Text) - dayUrlaubTakeFromDB;
            int urlaubsCur = int.Parse(user.urlaubLeft) - totalgetDayUrlaub;
            db.updateUrlaubLeftUser(reports.kundenID, urlaubsCur.ToString());
            // The grid is unbound and then rebound to objects read back from the saved JSON, so it
            // shows exactly what was stored.
            PersonalDataTable.ItemsSource = null;
            db.UpdateReports(reports.id, FirstDayMonth.ToString(sysFormat), LastDayMonth.ToString(sysFormat), StudenDifferent.Text, StudenProMonthWork.Text, urlaubTake.Text, TagenDontWork.Text, jsonProduct);
            List<WorkDayStatus> workDayStatuses = JsonConvert.DeserializeObject<List<WorkDayStatus>>(jsonProduct);
            PersonalDataTable.ItemsSource = workDayStatuses;
            MainWindow.ToastMessageSuccess("Alle Daten werden in der Datenbank gespeichert");
        }

        /// <summary>
        /// Renders the whole window to a PNG at 96 dpi from its Width and Height. The buttons are
        /// hidden during the render so they do not appear in the image.
        /// </summary>
        private void SaveJPG(object sender, RoutedEventArgs e)
        {

            hideBtn();

            RenderTargetBitmap rtb = new RenderTargetBitmap(Convert.ToInt32(this.Width), Convert.ToInt32(this.Height), 96d, 96d, System.Windows.Media.PixelFormats.Default);
            rtb.Render(this);

            BitmapFrame frame = BitmapFrame.Create(rtb);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(frame);


            //File name
            string assemblyPath = Assembly.GetExecutingAssembly().CodeBase;
            string parentDirectory = Path.GetDirectoryName(assemblyPath);

            // These relative paths resolve against the process's current working directory.
            if (!Directory.Exists("Data/docs"))
            {
                Directory.CreateDirectory("Data/docs");
            }

            if (!Directory.Exists("Data/docs/"+UserID))
            {
                Directory.CreateDirectory("Data/docs/"+UserID);
            }

            string outputPath = "Data/docs/"+UserID+"/";
            // One file per user per day: a second save on the same day replaces the first, because
            // File.Create truncates an existing file.
            string name = DateTime.Now.ToString("MM_dd_yyyy")+"_" +UserID+ ".png";
            var path = Path.Combine(outputPath, name);
            Debug.WriteLine(path);

            // Create the file on disk...
            using (FileStream stream = File.Create(path))
            {
                encoder.Save(stream);
                MainWindow.ToastMessageSuccess("Datei in Ordner speichern");
            }

            
            showBtn();

        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the buttons' layout space, so the image or printout
        /// keeps the on-screen layout.
        /// </summary>
        private void hideBtn()
        {
            SaveToDB.Visibility = Visibility.Hidden;
            JPGSave.Visibility = Visibility.Hidden;
            PrintBtn.Visibility = Visibility.Hidden;
            CloseBtn.Visibility = Visibility.Hidden;
        }

        private void showBtn()
        {
            SaveToDB.Visibility = Visibility.Visible;
            JPGSave.Visibility = Visibility.Visible;
            PrintBtn.Visibility = Visibility.Visible;
            CloseBtn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Prints the window itself as a visual with the buttons hidden. A cancelled or closed
        /// dialog yields false through GetValueOrDefault, and nothing is printed.
        /// </summary>
        private void PrintAllLogs(object sender, RoutedEventArgs e)
        {

            hideBtn();
            System.Windows.Controls.PrintDialog Printdlg = new System.Windows.Controls.PrintDialog();

            Window parentWindow = System.Windows.Application.Current.MainWindow;
            // The print dialog is shown with this window set as MainWindow so that it takes this
            // window as its owner; the old MainWindow is put back once the dialog closes.
            System.Windows.Application.Current.MainWindow = this;
            bool print = (bool)Printdlg.ShowDialog().GetValueOrDefault();
            System.Windows.Application.Current.MainWindow = parentWindow;
            if (print)
            {
                Printdlg.PrintVisual(this, "Certificate");

            }
            showBtn();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine(ArrayList);
          
        }

       
        private void PersonalDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

        }

        public class GridItem
        {
            public string Name { get; set; }
            public int CompanyID { get; set; }
        }

        private void PersonalDataTable_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs for each reason combo box as it loads, so every box queries the database once. The
        /// leading empty entry lets a day's reason be cleared, which the selection handler counts
        /// as a removal.
        /// </summary>
        private void grund_Loaded(object sender, RoutedEventArgs e)
        {


            grundeList = db.SelectAllGrunde();
            ComboBox cmb = (ComboBox)sender;
            ObservableCollection<string> grundes = new ObservableCollection<string>();
            grundes.Add(string.Empty);
            foreach (GrundeClass grunde in grundeList)
            {
                grundes.Add(grunde.name);

            }
            cmb.ItemsSource = grundes;

        }


        /// <summary>
        /// Writes the chosen reason into the selected row's Abwesenheit, which SavePDF later
        /// serializes, and then updates the counters. oldGrunde comes from the box's Text, which
        /// relies on Text still showing the previous choice while SelectionChanged runs. Nothing
        /// happens when no row is selected.
        /// </summary>
        private void grundCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WorkDayStatus dataGrid = (WorkDayStatus)PersonalDataTable.SelectedItem;
            if (dataGrid != null) { 
            Debug.WriteLine(dataGrid.Day + " Day");
            string oldGrunde = (sender as ComboBox).Text;
            string selectedGrunde = (sender as ComboBox).SelectedItem as string;
                Debug.WriteLine(dataGrid.Abwesenheit + " Default");
                dataGrid.Abwesenheit = selectedGrunde;
                Debug.WriteLine(dataGrid.Abwesenheit + " Neue");

                Debug.WriteLine("Default = "+oldGrunde);
                Debug.WriteLine("Selected = "+selectedGrunde);
                // Moving from empty to "Urlaub" adds a vacation day, and from empty to any other
                // non-empty value adds a missed day.
                if (string.IsNullOrEmpty(oldGrunde))
                {
                    if(!string.IsNullOrEmpty(selectedGrunde) && selectedGrunde != "Urlaub")
                    {
                        dayMiss++;
                        TagenDontWork.Text = dayMiss.ToString();
                    }
                    if(selectedGrunde == "Urlaub")
                    {
                        daySick++;
                        urlaubTake.Text = daySick.ToString();
                    }

                } else
                {
                    // Leaving "Urlaub" takes one vacation day off. Moving to another reason also
                    // adds a missed day, so daySick 3 and dayMiss 1 become 2 and 2.
                    if(oldGrunde == "Urlaub")
                    {
                        if(!string.IsNullOrEmpty(selectedGrunde) && selectedGrunde != "Urlaub")
                        {
                            daySick--;
                            urlaubTake.Text = daySick.ToString();
                            dayMiss++;
                            TagenDontWork.Text = dayMiss.ToString();
                        }
                        else
                        {
                            daySick--;
                            urlaubTake.Text = daySick.ToString();
                        }
                       

                    }
                    // A change from another reason to "Urlaub" turns a missed day into a vacation
                    // day. A change between two other reasons leaves both counts as they are.
                    if(oldGrunde != "Urlaub" && !string.IsNullOrEmpty(selectedGrunde))
                    {
                        Debug.WriteLine("Im Here");
                        if(!string.IsNullOrEmpty(selectedGrunde) && selectedGrunde == "Urlaub")
                        {
                            daySick++;
                            urlaubTake.Text = daySick.ToString();
                            dayMiss--;
                            TagenDontWork.Text = dayMiss.ToString();
                            Debug.WriteLine("Im Here 2");
                        }

                       
                    }
                    // Clearing a reason other than "Urlaub" removes one missed day.
                    if (oldGrunde != "Urlaub" && string.IsNullOrEmpty(selectedGrunde) )
                    {
                        dayMiss--;
                        TagenDontWork.Text = dayMiss.ToString();
                        Debug.WriteLine("Im Here 43");
                    }
                }



                if (daySick != 0 || dayMiss != 0)
                {
                    string tagengearbeit = allDayMIss.ToString() + ".00";
                    double db = Convert.ToDouble(tagengearbeit);

                TimeSpan mustHourWork = TimeSpan.FromHours(Convert.ToDouble(NeedWorkHourMonth));
                    TimeSpan tsresultsick = TimeSpan.FromHours(Convert.ToDouble(int.Parse(NeedWorkHourDay) * (dayMiss + daySick)));
                TimeSpan totalValue = mustHourWork -WorkingHourMonth- tsresultsick;
            }
            }

        }

      
    }
    /// <summary>
    /// Returns Collapsed when values[1] is true or values[0] is false. It returns Visible
    /// otherwise, including when either value is not a bool. values[0] is read as an "empty" flag
    /// (hasText is its negation) and values[1] as focus.
    /// </summary>
    internal class TextInputToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] is bool && values[1] is bool)
            {
                bool hasText = !(bool)values[0];
                bool hasFocus = (bool)values[1];

                if (hasFocus || hasText)
                    return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// One-way only: binding back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }



}
