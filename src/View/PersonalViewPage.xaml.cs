/*
 * Shows one employee's record for editing in a WPF user control: text fields, a photo, a barcode
 * and a QR code of the card ID, and per-year buttons for monthly reports. The constructor loads
 * the user into the fields, reads the years that already have reports, disables each such year's
 * generate button and fills that year's WrapPanel with one button per month report. Generating a
 * year adds a report row for each of its twelve months, then builds the same buttons. A month
 * button opens the PDF print window only while the user's status in the database is "false".
 * Saving copies a newly picked photo into the Documents folder, writes every field back and, on
 * success, replaces this control's content with the Personal page.
 */
using BarcodeLib;
using Newtonsoft.Json;
using PdfSharp.Pdf;
using Pretty;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using TimeXServerV._1._0._0.Classes;
using TimeXServerV._1._0._0.Modals;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaction logic for PersonalViewPage.xaml
    /// </summary>
    public partial class PersonalViewPage : UserControl
    {
        /// <summary>
        /// Shared database object taken from the main window, not a per-page connection.
        /// </summary>
        private Databases db = MainWindow.Db;
        /// <summary>
        /// Photo path to be saved; equals the stored photo after each load and changes only when a
        /// new PNG is picked, which is how the save tells a changed photo apart.
        /// </summary>
        private string filepath = string.Empty;
        /// <summary>
        /// Placeholder image URI, used when the stored photo path is not absolute and saved when no
        /// image is shown; the parameter of LoadDefaultImageKunden hides it, so that method reaches
        /// it through this.
        /// </summary>
        private string imageLocation = "pack://application:,,,/Images/placeholder.png";
        private User currentUser;
        /// <summary>
        /// Stored photo path as of the last load, written back unchanged when the photo was not
        /// replaced.
        /// </summary>
        private string defaultImage;
        /// <summary>
        /// Height given to the constructor, enlarged again before it is passed to the Personal
        /// page.
        /// </summary>
        private double SizeW;
        private bool generated = false;

        public PersonalViewPage(User user, double Size)
        {
            InitializeComponent();
            
            currentUser = user;
            LoadAllDataToFields();
            SizeW = Size;
            MainArea.Height = Size;
            // Null only when the database returns no list; otherwise a comma-separated list such
            // as "2023,2024".
            string years = GetAllYearsAvailableReportForUser(currentUser.id);
            
            if(years != null) 
            {
                generated = true;
                string[] yarr = years.Split(',');
                foreach(string year in yarr)
                {
                    // Buttons and panels are found by naming convention: year 2024 gives the
                    // button "Year2024Btn" and the WrapPanel "Year2024".
                    string name = "Year" + year + "Btn";
                    Button yearbtn = (Button)this.FindName(name);
                    // A year that already has reports cannot be generated again from this page;
                    // GenerateButtonsMonthForYears disables the same button as well.
                    yearbtn.IsEnabled = false;
                    GenerateButtonsMonthForYears(currentUser.id, year);
                }
            }
        }

        private void UpdateUser(object sender, RoutedEventArgs e)
        {
            User u = new User();
            // Reloads the user by card ID so the fields show the database state rather than
            // unsaved edits.
            currentUser = db.SelectKundenCS(currentUser.cardID);
            LoadAllDataToFields();
        }

        private void CalendarClick(object sender, RoutedEventArgs e)
        {
        }

        private void LoadAllDataToFields()
        {
            Name.Text = currentUser.vorname;
            Surname.Text = currentUser.nachname;
            CardID.Text = currentUser.cardID;
            Proffesion.Text = currentUser.prof;

            LoadDefaultImageKunden(currentUser.foto);
            defaultImage = currentUser.foto;
            // Setting filepath equal to defaultImage marks the photo as unchanged for
            // UpdateUserToDataBase.
            filepath = currentUser.foto;
            DayWork.Text = currentUser.dayHourTime;
            MonthWork.Text = currentUser.monthHourTime;
            PauseTime.Text = currentUser.pauseTag;
            FirstDayWork.Text = currentUser.firstdaywork;
            LastDayWork.Text = currentUser.lastdaywork;
            DefaultUrlaub.Text = currentUser.urlaubDefault;
            LeftUrlaub.Text = currentUser.urlaubLeft;
            // Both codes encode the card ID, so they are rebuilt on every reload.
            GenerateBarCode(currentUser.cardID);
            GenerateQRCODE(currentUser.cardID);
        }

        private void LoadDefaultImageKunden(string imageLocation)
        {
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            // The stored photo path is a pack URI or a full file path; an empty or relative one
            // shows the placeholder.
            Uri photo;
            logo.UriSource = Uri.TryCreate(imageLocation, UriKind.Absolute, out photo) ? photo : new Uri(this.imageLocation);
            logo.EndInit();
            KundenFoto.Source = logo;
        }

        private void LoadImagetoForm(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg =
            new Microsoft.Win32.OpenFileDialog();
            dlg.Title = "Select a picture";
            dlg.Filter = "Portable Network Graphic (*.png)|*.png";

            // Launch OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                FileInfo source = new FileInfo(dlg.FileName);
                // Image size
                long size = source.Length;
                byte[] bytefile = System.IO.File.ReadAllBytes(dlg.FileName);
                Debug.WriteLine(size);
                // The limit is checked against the bytes read, so a PNG of 60,000 bytes is
                // accepted and one of 60,001 is refused.
                if (bytefile.Length <= 60000)
                {
                    // Changing filepath makes the next save copy this file into the image folder.
                    filepath = dlg.FileName;
                    System.Windows.Media.ImageSource imgsource = new BitmapImage(new Uri(filepath));
                    KundenFoto.Source = imgsource;
                }
                else
                {
                    MessageBoxResults resulta = Pretty.PrettyMessageBox.Show("Wrong file size please", "Please choise another file", ImageOptions.Error, ButtonOptions.OK, "");
                }

                Debug.WriteLine(size);
            }
        }

        private void GoBackToPersonal(object sender, RoutedEventArgs e)
        {
            // Adds 150 to the stored height before building the Personal page, the same step the
            // successful save takes.
            SizeW = SizeW + 70 + 80;
            Content = new Personal(SizeW);
        }

        private void UpdateUserToDataBase(object sender, RoutedEventArgs e)
        {
            // Database saving
            string savingFilePath;
            string Vorname = Name.Text;
            string Nachname = Surname.Text;
            string CardIDIMG = CardID.Text;
            string beruf = Proffesion.Text;
            string dayWorkTime =DayWork.Text;
            string monthWorkTime = MonthWork.Text;
            string firstDayWork = FirstDayWork.Text;
            string lastDayWork = LastDayWork.Text;
            string leftUrlaub = LeftUrlaub.Text;
            string defaultUrlaub = DefaultUrlaub.Text;
            string pauseTime = PauseTime.Text;


            // The folder must exist before CopyImageToFolder, because File.Copy fails when the
            // target directory is missing.
            if (!System.IO.Directory.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder")))
            {
                Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"));
            }

            if (KundenFoto.Source != null)
            {
                Console.WriteLine("PATH FILE = " + filepath);
                // The photo is kept as stored when nothing was picked or the path still equals the
                // placeholder or the last stored photo; only a newly picked file is copied.
                if (String.IsNullOrEmpty(filepath) || filepath == imageLocation || filepath == defaultImage)
                {
                    savingFilePath = defaultImage;
                }
                else
                {
                    // The database gets the path of the copy, not the original file, so the photo
                    // stays usable if the source file is moved.
                    savingFilePath = CopyImageToFolder(filepath, CardIDIMG);
                }
            }
            else
            {
                // With no image shown, the placeholder URI itself is stored.
                savingFilePath = imageLocation;
            }

            string status = db.UpdateKunden(Vorname,Nachname,savingFilePath, CardIDIMG, beruf, currentUser.id, dayWorkTime, monthWorkTime, firstDayWork, lastDayWork, leftUrlaub, defaultUrlaub, pauseTime);
            // The update reports success as the string "true"; any other value keeps the user on
            // this page and shows a toast.
            if (status == "true")
            {
                SizeW = SizeW + 70 + 80;
                Content = new Personal(SizeW);
            }
            else
            {
                MainWindow.ToastMessageError("Kunden update fehlgeschlagen");
            }

        }




        /// <summary>
        /// Rejects typed input that contains any non-digit: "7" passes, while "7a" or "-" sets
        /// Handled and is not inserted.
        /// </summary>
        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private string CopyImageToFolder(string filepath, string CardIDIMG)
        {
            string name = System.IO.Path.GetFileName(filepath);
            Debug.WriteLine(name + "- Name");
            string destPath = GetDestinationPath(name, "Bilder", CardIDIMG);
            Debug.WriteLine(destPath + "- Path");
            Debug.WriteLine(filepath + "- Path");
            // Overwrites an existing file with the same name, so picking a photo again for the
            // same card replaces the earlier copy.
            System.IO.File.Copy(filepath, destPath, true);
            return destPath;
        }

        /// <summary>
        /// Builds a permission for read and write on Dir and demands it; a refused demand is only
        /// written to the console and the method returns normally.
        /// </summary>
        private void addDirPermission(string Dir)
        {
            // Getting path to the currently running Assembly.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Creating a new file permission instance.
            FileIOPermission filePermission = new FileIOPermission(FileIOPermissionAccess.Read, Dir);
            // Adding specified path to PathList collection.
            // The permitted access types are Read and Write.  Add path will override any previously set permission for the same
            // path for redundunt permissions.
            filePermission.AddPathList(FileIOPermissionAccess.Read|FileIOPermissionAccess.Write, Dir);
            // Demanding permissions for required directories.
            try
            {
                filePermission.Demand();
            }
            catch (SecurityException Ex)
            {
                Console.WriteLine(Ex.Message);
            }
        }

        private static string GetDestinationPath(string filename, string foldername, string cardID)
        {
            string destination;
            string documentPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // Card ID and file name are joined with no separator: card "123" and "me.png" give
            // "Documents\TIMEXServer\Bilder\123me.png"; the foldername argument does not take part
            // in the path.
            destination = documentPath + "\\TIMEXServer\\Bilder\\" + cardID + filename;

            return destination;
        }

        private void BarcodeGenerate(object sender, RoutedEventArgs e)
        {
            PrintDialog print = new PrintDialog();
            // Prints the barcode control as shown on screen, only when the print dialog is
            // confirmed.
            if (print.ShowDialog() == true)
            {
                print.PrintVisual(BarCodeImage, "Barcode Print");
            }
        }

        private void QRCodeGenerate(object sender, RoutedEventArgs e)
        {
            PrintDialog print = new PrintDialog();
            // The QR image is passed on as the BitmapSource set by GenerateQRCODE, together with
            // the stored photo path and card ID.
            BitmapSource estimateFile = QrCodeImage.Source as BitmapSource;
            Classes.PrintDocument pdoc = new Classes.PrintDocument();
            pdoc.PrintQRCode(estimateFile, this.currentUser.foto, this.currentUser.cardID);   
        }

        /// <summary>
        /// Turns a WPF BitmapSource into a System.Drawing bitmap by encoding it as PNG into memory
        /// and decoding it again.
        /// </summary>
        public static System.Drawing.Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            System.Drawing.Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                // A bitmap read from a stream needs that stream as long as it lives, so a copy
                // that owns its pixels is returned.
                using (System.Drawing.Bitmap decoded = new System.Drawing.Bitmap(outStream))
                {
                    bitmap = new System.Drawing.Bitmap(decoded);
                }
            }
            return bitmap;
        }

        private void GenerateForYear(object sender, RoutedEventArgs e)
        {
            AddMonthToYearTab(); // This Function call functin to add a report for each month for that year of the selected tab
        }

        public void GenerateBarCode(string Data)
        {
            Barcode barcode = new Barcode();
            // Code 39 barcode of the card ID, black on white, drawn at 290 by 120 pixels; the
            // drawing image is disposed once converted.
            using (System.Drawing.Image img = barcode.Encode(BarcodeLib.TYPE.CODE39, Data, System.Drawing.Color.Black, System.Drawing.Color.White, 290, 120))
            {
                this.BarCodeImage.Source = ConvertImagesToBitmapm(img);
            }
        }
        /// <summary>
        /// Converts a System.Drawing image to a WPF BitmapImage through an in-memory PNG.
        /// </summary>
        public BitmapImage ConvertImagesToBitmapm(System.Drawing.Image img)
        {
            using (var memory = new MemoryStream())
            {
                img.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                // Save leaves the stream at its end; rewinding lets the BitmapImage read from the
                // start.
                memory.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad decodes the whole stream during EndInit, so the image remains usable
                // after the using block disposes the stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        public void GenerateQRCODE(string Data)
        {
            QRCodeGenerator ObjQr = new QRCodeGenerator();
            // Error correction level Q of the QR standard; GetGraphic(30) draws each module as 30
            // by 30 pixels.
            QRCodeData ObjQrData = ObjQr.CreateQrCode(Data, QRCodeGenerator.ECCLevel.Q);
            QRCode ObjDrawing = new QRCode(ObjQrData);
            using (System.Drawing.Bitmap bitmap = ObjDrawing.GetGraphic(30))
            {
                QrCodeImage.Source = BitmapToImageSource(bitmap);
            }
        }


        BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // Same conversion as ConvertImagesToBitmapm but through BMP; OnLoad again lets the
                // stream be disposed on return.
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                return bitmapimage;
            }
        }
        private void AddMonthToYearTab()
        {
            /* Grab and find Year loop */

            object selecteditem = YearsTabPanel.SelectedItem;
            TabItem selectedTab = YearsTabPanel.SelectedItem as TabItem;
            string s = selecteditem.ToString();
            string[] arr = s.Split(' ');
            // The selected tab's header is the year; a header that is not a whole number makes
            // Int32.Parse throw before any report is added.
            string year = selectedTab.Header.ToString();
            string KundenID = currentUser.id;
            int yearint = Int32.Parse(year);
            Debug.WriteLine(year);
           
            Debug.WriteLine(yearint);
           
            
            Debug.WriteLine(selectedTab.Header.ToString());

            DateTime startDate = new DateTime(Int32.Parse(year), 1, 1);
            DateTime endDate = new DateTime(Int32.Parse(year), 12, 31);
            // 1 January to 31 December gives exactly twelve months, so twelve report rows are
            // added.
            LoopMonths(startDate, endDate, year, KundenID);

            TextBlock myTextBlock = (TextBlock)this.FindName("myTextBlock");

            Debug.WriteLine(selecteditem.ToString());
            Debug.WriteLine(arr[1]);
            // Rebuilds the buttons from the database, so the new months show at once and the
            // year's button is disabled.
            GenerateButtonsMonthForYears(KundenID, year);
        }

        private void LoopMonths(DateTime startDate, DateTime endDate, string Year, string KundenID)
        {
            // Moves to the first of the month: 15 March becomes 1 March (AddDays(1 - 15)), so each
            // step of AddMonths lands on a first day.
            DateTime current = startDate.Date.AddDays(1 - startDate.Day);
            while (current <= endDate)
            {
                Debug.WriteLine(current.ToString("MMMM"));
                // The month name comes from the current culture's "MMMM" format, so the stored
                // names follow the machine's language setting.
                db.AddReports(KundenID, Year, current.ToString("MMMM"));
                current = current.AddMonths(1);
            }
        }

        private void GenerateButtonsMonthForYears(string kundenID,string year)
        {
            List<Reports> cs = db.SelectAllReportByKundenIDAndYears(kundenID,year);
            string name = "Year" + year + "Btn";
            Button yearbtn = (Button)this.FindName(name);
            // Disabled here too, so generating a year turns its button off straight away.
            yearbtn.IsEnabled = false;

            foreach (Reports report in cs)
            {
                Button tempbtn = new Button();
                tempbtn.Content = report.month;
                tempbtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFF");
                // The report ID kept in Tag is what openPrint hands to the print window.
                tempbtn.Tag = report.id;
                tempbtn.Click += openPrint;


                string wpyear = "Year" + year;
                WrapPanel wp = (WrapPanel)this.FindName(wpyear); 
                // Buttons are added after any that the panel already holds; the panel is not
                // cleared first.
                wp.Children.Add(tempbtn);
            }
        }

        public void openPrint(object sender, RoutedEventArgs e)
        {
            // Status is read fresh from the database, not from currentUser, so a login after this
            // page opened is still seen.
            string status = db.SelectKundenCS(currentUser.cardID).status;
            if (status == "false")
            {
                // Opens the print window modally for the clicked month's report.
                PrintPDF pnew = new PrintPDF(((Button)sender).Tag.ToString(), this.currentUser.cardID,this.currentUser.id);
                pnew.ShowDialog();
            }
            else
            {
                // Any status other than "false", including null, shows this message (the employee
                // is still logged in; wait until the end of the workday).
                Pretty.PrettyMessageBox.Show("Fehler!", $" Der Mitarbeiter ist noch angemeldet, bitte bis Ende des Arbeitstages warten.", Pretty.ImageOptions.Error, Pretty.ButtonOptions.OK, "");
            }
        }

        /// <summary>
        /// Walks the visual tree depth first and yields each descendant of type T before that
        /// descendant's own children; the root itself is never yielded, and a null root yields
        /// nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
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

        private string GetAllYearsAvailableReportForUser(string kundenID)
        {
            List<Reports> cs = db.SelectAllReportByKundenID(kundenID);
            if (cs != null)
            {
                // Each report row gives one year, so a year with twelve months appears twelve
                // times here.
                string[] tmp = cs.Select(x => x.year).ToArray();
                int newtmplength = tmp.Length;
                // Lowercasing and Distinct fold repeats: "2023", "2023", "2024" become
                // "2023,2024"; an empty list gives an empty string, not null.
                var reslts = tmp.Select(x => x.ToLower()).Distinct();
                var final = reslts.Select(x => x);
                string years = String.Join(",", final);
                Debug.WriteLine(tmp);
                Debug.WriteLine(years);
                return years;
            }
            else
            {
                // Null tells the constructor to build no year buttons at all.
                return null;
            }

           
        }
    }
}
