/*
 * Lets the user enter a new employee, pick a small PNG photo and save the record through
 * Databases, then return to the Personal page. LoadImagetoForm sets filepath only for a file of at
 * most 60000 bytes. AddUserToDataBase copies that file into the image folder, or falls back to the
 * placeholder URI. It then validates the fields with CheckKundenData before calling AddNewKunden.
 * Both exits replace this control's Content with a new Personal page, which receives the stored
 * height plus 150.
 */
using Pretty;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Media.Imaging;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für PersonalAddPage.xaml
    /// </summary>
    public partial class PersonalAddPage : UserControl
    {
        /// <summary>
        /// Height handed in by the constructor; both ways back to Personal add 150 to it before
        /// passing it on.
        /// </summary>
        private double SizeW;
        Databases db = new Databases();
        /// <summary>
        /// Empty until a photo of allowed size is picked; a rejected pick leaves any earlier choice
        /// in place.
        /// </summary>
        string filepath = string.Empty;
        /// <summary>
        /// Pack URI of the bundled placeholder, shown at start and stored when no copied photo is
        /// used.
        /// </summary>
        string imageLocation = "pack://application:,,,/Images/placeholder.png";

        public PersonalAddPage(double size)
        {
            this.InitializeComponent();
            // The placeholder is shown before any photo is picked.
            LoadDefaultImageKunden();
            this.SizeW = size;
            MainArea.Height = size;
        }
        private void LoadDefaultImageKunden()
        {
            BitmapImage bi3 = new BitmapImage();
            bi3.BeginInit();
            bi3.UriSource = new Uri(imageLocation, UriKind.Absolute);
            bi3.EndInit();

            KundenFoto.Source = bi3;
        }
        /// <summary>
        /// The pattern matches any non-digit, so setting Handled blocks input such as "a" or "-"
        /// while "7" passes.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void LoadImagetoForm(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Title = "Select a picture";
            dialog.Filter = "Portable Network Graphic (*.png)|*.png";
            if (dialog.ShowDialog() == true)
            {
                var info = new FileInfo(dialog.FileName);
                // size is only written to the debug output; the limit below is checked on the
                // bytes read.
                long size = info.Length;

                byte[] imageInByte = System.IO.File.ReadAllBytes(dialog.FileName);
                Debug.WriteLine(size);
                // Files up to 60000 bytes are accepted; a 60001-byte PNG gets the warning box and
                // changes nothing.
                if (imageInByte.Length <= 60000)
                {
                    filepath = dialog.FileName;

                    ImageSource imageSource = new BitmapImage(new Uri(filepath));
                    KundenFoto.Source = imageSource;
                }
                else
                {
                    var tmp = PrettyMessageBox.Show("Wrong file size please", "Please choise another file", ImageOptions.Warning, ButtonOptions.Ok);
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
        private void AddUserToDataBase(object sender, RoutedEventArgs e)
        {
            Databases data = new Databases();
            bool CheckText = true;
            string FileNameToLocation;
            // this.Name here is the text box field, which hides the control's own Name property.
            String Name = this.Name.Text;
            String Surname = this.Surname.Text;
             Console.WriteLine(Surname);
            String CardID = this.CardID.Text;
            String Proffesion = this.Proffesion.Text;
            String HourDayW = this.DayWork.Text;
            String HourMonthW = this.MonthWork.Text;

            String FirstDayOfWork = this.FirstDayWork.Text;
            String LastDayOfWork = this.LastDayWork.Text;

            String LeftUrlaub = this.LeftUrlaub.Text;
            String DefaultUrlaub = this.DefaultUrlaub.Text;

            String pausetime = this.PauseTime.Text;

            // A null Source skips creating the image folder, which CopyImageToFolder then needs to
            // exist.
            if (KundenFoto.Source != null) {
                Console.WriteLine(filepath);

                // The folder that GetDestinationPath copies into, below the program's folder.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(GetDestinationPath("", null, "")));
                
            }

            // With no photo picked, or a card ID that is taken, the pack URI of the placeholder is
            // used instead of a file path, so the photo of the employee who holds that card ID stays.
            if (!string.IsNullOrEmpty(filepath) && data.SelectKundenCS(CardID) == null)
            {
                // The photo is copied before validation, so a rejected save can still leave a file
                // in the image folder.
                FileNameToLocation = CopyImageToFolder(filepath, CardID);
            }
            else
            {
                FileNameToLocation = imageLocation;
            }



            // Fields are checked with the photo value already chosen, so the placeholder URI also
            // counts as a photo.
            CheckText = data.CheckKundenData(Name, Surname, CardID, FileNameToLocation, Proffesion, HourDayW, HourMonthW, DefaultUrlaub);

            if (CheckText)
            {
                // DefaultUrlaub is passed in both leave positions, so a new record starts with
                // remaining leave equal to the default.
                string CheckAddUser = data.AddNewKunden(Name, Surname, CardID,FileNameToLocation,Proffesion, "false", HourDayW, HourMonthW, FirstDayOfWork, LastDayOfWork, DefaultUrlaub,DefaultUrlaub, pausetime);
                // AddNewKunden reports success only as the string "true"; any other result is
                // shown as the customer existing already.
                if (CheckAddUser == "true")
                {

                    this.SizeW += 70 + 80;
                    MainWindow.ToastMessageSuccess("Kunden Hinzufügen");
                    this.Content = new Personal(SizeW);
                }
                else
                {                  
                    MainWindow.ToastMessageSuccess("Kunden Existieren bereits");
                }
            }
            else
            {
                // The failed check is reported twice, by a toast and then by a modal box that
                // blocks until closed.
                MainWindow.ToastMessageSuccess("Füllen Sie alle erforderlichen Felder aus");
                var tmp = new Modals.MessageBoxCustom("Füllen Sie alle erforderlichen Felder aus", Modals.MessageType.Error, Modals.MessageButtons.Ok);
                tmp.ShowDialog();
            }
        }

        private void CalendarClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The copy overwrites an existing file of the same name. Card ID "12" with "face.png"
        /// gives "&lt;program folder&gt;\Data\Bilder\Kunden\12face.png", and that full path is what
        /// gets stored.
        /// </summary>
        private string CopyImageToFolder(string filepath,string CardIDIMG)
        {

            //File name
            string fileName = System.IO.Path.GetFileName(filepath);
            Debug.WriteLine(fileName+"- Name");

            //Destination path
            string destinationPath = GetDestinationPath(fileName,null, CardIDIMG);
            Debug.WriteLine(destinationPath+"- Path");
            Debug.WriteLine(filepath + "- Path");

            //Copy file and return this string to insert to database!
            System.IO.File.Copy(filepath, destinationPath,true);
            return destinationPath;
        }

        static string GetDestinationPath(string filename, string foldername, string cardID) {

            string workingDirectory = System.IO.Path.Combine((System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
            // The pieces are joined without a separator between card ID and file name. With both
            // empty, the result ends in "\Kunden\", whose directory name is the Kunden folder
            // itself.
            return (workingDirectory + "\\Data\\Bilder\\Kunden\\" + cardID+filename);
        }

        private void DefaultUrlaub_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Every change of the default overwrites whatever was typed into remaining leave.
            LeftUrlaub.Text = DefaultUrlaub.Text;
        }
    }
    }
