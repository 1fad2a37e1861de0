/*
 * Backs a window that edits an existing person passed to the constructor. The fields and the photo
 * preview are filled from that object. Both filepath and defaultImage start as its stored photo
 * value, which lets the update handler tell whether a new file was picked. Choosing a PNG under
 * the size limit replaces the preview and filepath. The update handler reads the fields and makes
 * sure the photo folder exists. It then either keeps the stored photo value or copies the new file
 * into the folder under a card-ID-prefixed name.
 */
using Pretty;
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TimeXServerV._1._0._0.Modals
{
    /// <summary>
    /// Interaction logic for EditUser.xaml
    /// </summary>
    public partial class EditUser : Window
    {
        Databases db = new Databases();
        private string filepath = null;
        private string defaultImage;
        User user = new User();
        string imagePATH;
        private string imageLocation = "pack://application:,,,/Images/placeholder.png";

        public EditUser(User us)
        {
            // The object is stored before InitializeComponent, and the fields are filled after it,
            // because LoadAllDataToFields writes to controls that exist only once the component is
            // initialized.
            user = us;
            Console.WriteLine(user.cardID);
            InitializeComponent();
            LoadAllDataToFields();
        }
        private void LoadAllDataToFields()
        {
            
            Name.Text = user.vorname;
            Surname.Text = user.nachname;
            CardID.Text = user.cardID;
            Proffesion.Text = user.prof;
            LoadDefaultImageKunden(user.foto);
            // Both values start equal to the stored photo, so a filepath still matching
            // defaultImage at update time means the photo was not changed.
            defaultImage = user.foto;
            filepath = user.foto;
            DayWork.Text = user.dayHourTime;
            MonthWork.Text = user.monthHourTime;
        }
        /// <summary>
        /// The parameter hides the placeholder field of the same name, which is why the fallback
        /// below reaches the field through this.
        /// </summary>
        private void LoadDefaultImageKunden(string imageLocation)
        {

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // user.foto is an absolute URI or a rooted path such as "C:\...". A relative path or
            // an empty string shows the placeholder.
            Uri photo;
            bitmap.UriSource = Uri.TryCreate(imageLocation, UriKind.Absolute, out photo) ? photo : new Uri(this.imageLocation);
            bitmap.EndInit();
            KundenFoto.Source = bitmap;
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
                // Same limit as in the add window: the file is read whole only to check that it is
                // at most 1260000 bytes, and a larger file leaves filepath and the preview
                // unchanged.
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
      
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Blocks any typed text containing a non-digit, so "5" is accepted and "5h" is
            // dropped.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void UpdateUserToDataBase(object sender, RoutedEventArgs e)
        {

            Databases db = new Databases();

            string vorname = Name.Text;
            string nachname = Surname.Text;
            string cardID = CardID.Text;          
            string profession = Proffesion.Text;
            string dayWorkHours = DayWork.Text;
            string monthWorkHours = MonthWork.Text;

            // Unlike the add window, creating the folder here starts no share command.
            if (!Directory.Exists((Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"))))
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TIMEXServer\\Bilder"));
            if (KundenFoto.Source != null)
            {
                Console.WriteLine("PATH FILE = " + filepath);
                // An empty path, the placeholder URI or the unchanged stored one keeps the original
                // photo value. Any other path is copied, and the copy is named after the card ID
                // currently in the field.
                if (string.IsNullOrEmpty(filepath) || filepath == imageLocation || filepath == defaultImage)
                {
                    imagePATH = defaultImage;
                }
                else
                {
                    imagePATH = CopyImageToFolder(filepath, cardID);
                }
            }
            else
            {
                // Reached only when the preview has no source; the photo path then falls back to
                // the placeholder URI.
                imagePATH = imageLocation;
            }

    
        }
        private string CopyImageToFolder(string filepath, string CardIDIMG)
        {
            string filename = Path.GetFileName(filepath);
            string destinationPath = GetDestinationPath(filename, "Bilder", CardIDIMG);
            // Overwrite is allowed, so a file with the same name copied again for the same card ID
            // replaces the earlier copy.
            File.Copy(filepath, destinationPath, true);

            return destinationPath;
        }

        /// <summary>
        /// Demands read and write file access for Dir. A SecurityException from the demand is
        /// caught and ignored, so a denial does not reach the caller.
        /// </summary>
        void addDirPermission(string Dir)
        {
            String path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            FileIOPermission f2 = new FileIOPermission(FileIOPermissionAccess.Read, Dir);
            f2.AddPathList(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, Dir);
            try
            {
                f2.Demand();
            }
            catch (SecurityException)
            {
            }
        }

        /// <summary>
        /// Builds Personal folder + "\TIMEXServer\Bilder\" + card ID + file name; card ID "7" and
        /// "p.png" give a path ending in Bilder\7p.png.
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
