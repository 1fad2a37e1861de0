/*
 * Asks for a password and, on OK, compares it with a fixed string. A match restores the database
 * backup through the shared MainWindow.Db and shows a success toast. Any other input shows an
 * error toast.
 */
using System.Windows;

namespace TimeXServerV._1._0._0.MessageBox
{
    /// <summary>
    /// Interaction logic for SuperAdminMessageBox.xaml
    /// </summary>
    public partial class SuperAdminMessageBox : Window
    {
        private Databases db = MainWindow.Db;
        public SuperAdminMessageBox()
        {
            InitializeComponent();
        }

        public string Foo => KenwortTB.Password;

        private void OkClick(object sender, RoutedEventArgs e)
        {
            if(KenwortTB.Password == "SUPER_ADMIN_PASSWORD")
            {
                db.RestoreBackUPForAdmin();
                MainWindow.ToastMessageSuccess("DB restore success");
            }
            else
            {
                MainWindow.ToastMessageError("Wrong Password");
            }
           
            // The dialog closes with true on both paths, so a caller cannot tell from DialogResult
            // whether the restore ran.
            DialogResult = true;
        }
    }


}
