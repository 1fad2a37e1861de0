/*
 * Backs a window for entering a new person: name, surname, card ID, profession, daily and monthly
 * work hours, and an optional PNG photo. The constructor shows a placeholder picture built into
 * the application. Picking a file under the size limit replaces the preview and records its path
 * in filepath. The add handler reads the fields and makes sure the photo folder under the user's
 * Personal folder exists. If a file was picked, it copies that file into the folder under a name
 * prefixed with the card ID; otherwise the placeholder URI becomes the photo path.
 */
using Pretty;
using System;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TimeXServerV._1._0._0.Modals
{
    /// <summary>
    /// Interaction logic for AddUser.xaml
    /// </summary>
    public partial class AddUser : Window
    {
        Databases db = new Databases();
        /// <summary>
        /// Stays empty until a picked photo passes the size check, and the add handler uses that to
        /// choose between copying a file and keeping the placeholder.
        /// </summary>
        private string filepath = string.Empty;
        /// <summary>
        /// Pack URI of the bundled placeholder, also used as the photo path when no file was
        /// chosen.
        /// </summary>
        private string imageLocation = "pack://application:,,,/Images/placeholder.png";
        public AddUser()
        {
            InitializeComponent();
            LoadDefaultImageKunden();
        }
        private void LoadDefaultImageKunden()
        {

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(imageLocation, UriKind.Absolute);
            bitmap.EndInit();
            KundenFoto.Source = bitmap;
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Any run of non-digit characters matches, so marking the event handled drops typed
            // input such as "a" or "1a" while "7" goes through.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void LoadImagetoForm(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Title = "Select a picture",
                Filter = "Portable Network Graphic (*.png)|*.png"
            };

            if (openFileDialog.ShowDialog() == true)
            {
                FileInfo info = new FileInfo(openFileDialog.FileName);
                long isize = info.Length;

                byte[] img = File.ReadAllBytes(openFileDialog.FileName);
                // The whole file is read only to measure it; files up to 1260000 bytes are
                // accepted, and larger ones leave filepath and the preview unchanged.
                if (img.Length <= 1260000)
                {
                    filepath = openFileDialog.FileName;
                    ImageSource source = new BitmapImage(new Uri(filepath));
                    KundenFoto.Source = source;
                }
                else
                {
                    MessageBoxResults result = PrettyMessageBox.Show("Wrong file size please", "Please choise another file", ImageOptions.Error);
                }

            }
        }

        private void AddUserToDataBase(object sender, RoutedEventArgs e)
        {
            Databases db = new Databases();
            string imagePATH;
            string vorname = Name.Text;
            string nachname = Surname.Text;
            Console.WriteLine(nachname);
            string cardID = CardID.Text;
            string profession = Proffesion.Text;
            string dayWorkHours = DayWork.Text;
            string monthWorkHours = MonthWork.Text;
            if (KundenFoto.Source != null)
            {
                Console.WriteLine(filepath);
              
                // The share command below runs only when the folder has to be created, so an
                // existing folder is not shared again.
                if (!Directory.Exists((Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"))))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"));
                    var f = (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"));
                    // Starts the system "net share" command with the folder path, without a
                    // console window; the returned process object is disposed at once and not
                    // waited on.
                    var psi = new System.Diagnostics.ProcessStartInfo("net", "share MyNewShare=\"" + f + "\"");
                    psi.CreateNoWindow = true;
                    System.Diagnostics.Process.Start(psi)?.Dispose();
                }
              
            }

            // filepath is non-empty only after a successful pick in LoadImagetoForm, so the
            // placeholder path is used when no file was chosen.
            if (!string.IsNullOrEmpty(filepath))
            {
                imagePATH = CopyImageToFolder(filepath, cardID);
            }
            else
                imagePATH = imageLocation;

          
        }
       

      
        private string CopyImageToFolder(string filepath, string CardIDIMG)
        {
            string filename = Path.GetFileName(filepath);
            string destinationPath = GetDestinationPath(filename, "Bilder", CardIDIMG);
            // Overwrite is allowed, so picking a file with the same name again for the same card
            // ID replaces the earlier copy.
            File.Copy(filepath, destinationPath, true);

            return destinationPath;
        }
        /// <summary>
        /// Joins the Personal folder, the fixed TIMEXServer\Bilder subfolder, the card ID and the
        /// file name with no separator between the last two; for card ID "42" and "me.png" the
        /// result ends in TIMEXServer\Bilder\42me.png.
        /// </summary>
        static string GetDestinationPath(string filename, string foldername, string cardID)
        {
            string destinationPath;
            string Filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            destinationPath = Filepath + "\\TIMEXServer\\Bilder\\" + cardID + filename;
            return destinationPath;
        }
    }
}
