/*
 * Fills the edit form from an existing User, lets the user swap the photo and writes the changes
 * back with UpdateKunden, keyed by that user's id. The stored photo value is kept in both
 * defaultImage and filepath. This lets saving tell an unchanged photo from a newly picked PNG,
 * which is copied into the program's image folder under the card ID. Every database call goes
 * through the shared MainWindow.Db instance. The save and back actions replace this control's
 * Content with a new Personal page, passing the height plus 150. The file also holds helpers:
 * LoopMonths adds one report per month, GetAllYearsAvailableReportForUser builds a comma-joined
 * list of a user's report years, and FindVisualChildren walks the visual tree recursively.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für PersonalEdit.xaml
    /// </summary>
    public partial class PersonalEdit : UserControl
    {
        private double SizeW;
        /// <summary>
        /// The shared instance from MainWindow, not a new connection object per page.
        /// </summary>
        Databases db = MainWindow.Db;
        User currentUser;
        string filepath = string.Empty;
        string imageLocation = "pack://application:,,,/Images/placeholder.png";
        /// <summary>
        /// The photo value as loaded from the record, compared against filepath at save time.
        /// </summary>
        string defaultImage;
        bool generated = false;
        
        public PersonalEdit(User user,double Size)
        {
            this.InitializeComponent();
            // currentUser must be set before LoadAllDataToFields, which reads every field from it.
            this.currentUser = user;
            LoadAllDataToFields();
            SizeW = Size;
            MainArea.Height = Size;

        }

        private void CalendarClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// filepath starts as the stored photo value, so saving without picking a new photo keeps
        /// that value.
        /// </summary>
        private void LoadAllDataToFields()
        {
            Name.Text = currentUser.vorname;
            Surname.Text = currentUser.nachname;
            CardID.Text = currentUser.cardID;
            Proffesion.Text = currentUser.prof;
            LoadDefaultImageKunden(currentUser.foto);
            defaultImage = currentUser.foto;
            filepath = currentUser.foto;


            DayWork.Text = currentUser.dayHourTime;
            MonthWork.Text = currentUser.monthHourTime;
            PauseTime.Text = currentUser.pauseTag;

            FirstDayWork.Text = currentUser.firstdaywork;
            LastDayWork.Text = currentUser.lastdaywork;

            DefaultUrlaub.Text = currentUser.urlaubDefault;
            LeftUrlaub.Text = currentUser.urlaubLeft;

        }
        /// <summary>
        /// The stored photo value is an absolute URI or rooted path; an empty or relative one
        /// shows the placeholder.
        /// </summary>
        private void LoadDefaultImageKunden(string imageLocation)
        {
            BitmapImage bi3 = new BitmapImage();
            bi3.BeginInit();
            Uri photo;
            // The parameter hides the field of the same name, so this.imageLocation is the
            // placeholder pack URI.
            bi3.UriSource = Uri.TryCreate(imageLocation, UriKind.Absolute, out photo) ? photo : new Uri(this.imageLocation);
            bi3.EndInit();

            KundenFoto.Source = bi3;
        }

        private void LoadImagetoForm(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Title = "Select a picture";
            dialog.Filter = "Portable Network Graphic (*.png)|*.png";
            if (dialog.ShowDialog() == true)
            {
                var info = new FileInfo(dialog.FileName);
                long size = info.Length;

                byte[] imageInByte = System.IO.File.ReadAllBytes(dialog.FileName);
                Debug.WriteLine(size);
                // Same 60000-byte limit as for adding; a too large file leaves filepath at the
                // stored value or the earlier pick.
                if (imageInByte.Length <= 60000)
                {
                    filepath = dialog.FileName;

                    ImageSource imageSource = new BitmapImage(new Uri(filepath));
                    KundenFoto.Source = imageSource;
                }
                else
                {
                    var tmp = Pretty.PrettyMessageBox.Show("Wrong file size please", "Please choise another file", Pretty.ImageOptions.Warning, Pretty.ButtonOptions.Ok);
                }
                Debug.WriteLine(size);
            }
        }

        private void GoBackToPersonal(object sender, RoutedEventArgs e)
        {
            // For a stored height of 600, Personal receives 750.
            SizeW += 70 + 80;
            this.Content = new Personal(SizeW);
        }

        private void UpdateUserToDataBase(object sender, RoutedEventArgs e)
        {
            string FileNameToLocation;

            String Name = this.Name.Text;
            String Surname = this.Surname.Text;
            // The card ID is read from the text box, so an edited ID names the copied photo file.
            String CardID = this.CardID.Text;
            String Proffesion = this.Proffesion.Text;
            String HourDayW = this.DayWork.Text;
            String HourMonthW = this.MonthWork.Text;

            String FirstDayOfWork = this.FirstDayWork.Text;
            String LastDayOfWork = this.LastDayWork.Text;

            String LeftUrlaub = this.LeftUrlaub.Text;
            String DefaultUrlaub = this.DefaultUrlaub.Text;

            String pausetime = this.PauseTime.Text;


            // The folder that GetDestinationPath copies into, below the program's folder.
            string picturesFolder = System.IO.Path.GetDirectoryName(GetDestinationPath("", null, ""));
            if (!Directory.Exists(picturesFolder))
            {
                Directory.CreateDirectory(picturesFolder);
            }

            if (KundenFoto.Source != null)
            {
             Console.WriteLine("PATH FILE = "+filepath);
                // When no photo is set, or the placeholder URI or the stored photo was kept, the
                // value loaded from the record is reused.
                if (string.IsNullOrEmpty(filepath) || filepath == imageLocation || filepath == defaultImage) //JEŻELI NIE WYBIERZE ŻADNEGO ZDJĘCIA TO BĘDZIE WYBIERANE DOMYŚLNE ZDJĘCIE
                {
                    FileNameToLocation = defaultImage;

                }
                else //JEŻELI WYBIORĘ INNE ZDJĘCIE NIŻ DOMYŚLNE NP DO BAZY WPISZE ŚCIEŻKĘ KATALOG.ZDJĘCIE WYBRANE, A NA SAMO ZDJĘCIE WPISZE CARDID
                {

                    // A new pick is copied to "<program folder>\Data\Bilder\Kunden\" plus card ID
                    // plus file name, overwriting a file of that name. The full path is what the
                    // record receives.
                    FileNameToLocation = CopyImageToFolder(filepath, CardID);

                }

            }
            else
            {
                // A null Source stores the placeholder pack URI rather than the old photo.
                FileNameToLocation = imageLocation;
            }
            

            // Unlike adding, the remaining leave from LeftUrlaub is sent as typed, next to the
            // default.
            string CheckRegisterCustomer = db.UpdateKunden(Name, Surname, FileNameToLocation, CardID, Proffesion, this.currentUser.id, HourDayW, HourMonthW, FirstDayOfWork, LastDayOfWork, LeftUrlaub, DefaultUrlaub, pausetime);
            // On any result other than "true" the page stays open and says so.
            if (CheckRegisterCustomer == "true")
            {
                
               
                SizeW += 70 + 80;
                // The page is replaced before the toast is shown.
                this.Content = new Personal(SizeW);
                MainWindow.ToastMessageSuccess("Kunden update");

            }
            else
            {
                MainWindow.ToastMessageError("Kunden update fehlgeschlagen");
            }
        }
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private string CopyImageToFolder(string filepath, string CardIDIMG)
        {

            //File name
            string fileName = System.IO.Path.GetFileName(filepath);
            Debug.WriteLine(fileName + "- Name");

            //Destination path
            string destinationPath = GetDestinationPath(fileName, null, CardIDIMG);
            Debug.WriteLine(destinationPath + "- Path");
            Debug.WriteLine(filepath + "- Path");

            //Copy file and return this string to insert to database!
            System.IO.File.Copy(filepath, destinationPath, true);
            return destinationPath;
        }

        /// <summary>
        /// Builds a permission for read, then adds read and write on the same path and demands it.
        /// A SecurityException is only written to the console, so callers continue either way.
        /// </summary>
        private void addDirPermission(string Dir)
        {
            string workingDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            FileIOPermission f = new FileIOPermission(FileIOPermissionAccess.Read, Dir);

            f.AddPathList(FileIOPermissionAccess.Write | FileIOPermissionAccess.Read, Dir);
            try
            {
                f.Demand();

            }
            catch (System.Security.SecurityException s)
            {
                Console.WriteLine(s.Message);

            }

        }
      

     static string GetDestinationPath(string filename, string foldername, string cardID) {

            string workingDirectory = System.IO.Path.Combine((System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
            // Plain concatenation: card ID "12" and "face.png" give "...\Kunden\12face.png".
            return (workingDirectory + "\\Data\\Bilder\\Kunden\\" + cardID + filename);
        }


        /// <summary>
        /// Starts on the first day of the start month and adds a report for each month up to
        /// endDate: for January to March, reports are written for January, February and March.
        /// </summary>
        private void LoopMonths(DateTime startDate, DateTime endDate, string Year, string KundenID)
        {

            // Loop through for each month
            for (DateTime date = startDate.Date.AddDays(1 - startDate.Day); date <= endDate; )
            {
                // MMMM gives the full month name in the current culture, so the text stored by
                // AddReports depends on that culture.
                Debug.WriteLine($"{date:MMMM}");
                db.AddReports(KundenID, Year, $"{date:MMMM}");
                date = date.AddMonths(1);

            }
        }
        public void openPrint(object sender, RoutedEventArgs e) {
           

        }


        /// <summary>
        /// Returns null when the select returns null. Otherwise it returns the distinct years,
        /// lowercased before the Distinct, joined with commas in first-seen order: "1","2","1"
        /// gives "1,2".
        /// </summary>
        private string GetAllYearsAvailableReportForUser(string kundenID)
        {
           var tmp =  db.SelectAllReportByKundenID(kundenID);
            if (tmp != null)
            {

                var allYear = tmp.Select(x => x.year).ToArray();
                var allYearSize = allYear.Count();

                var noDuplicate = allYear.Select(x => x.ToLower()).Distinct();
                noDuplicate = noDuplicate.Select(x => x);

                string yealList = string.Join(",", noDuplicate);
                Debug.WriteLine(allYear);
                Debug.WriteLine(yealList);
                return yealList;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Yields matches lazily, depth first: each child is checked, then its whole subtree,
        /// before the next sibling. A null root yields an empty sequence. Each level recurses once
        /// more, so the search depth follows the tree depth.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
    where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    // Each match is yielded and its children are still searched, so nested matches
                    // also come out.
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

    }

}
