/*
 * Dialog that collects a password; the caller reads Foo after OK sets DialogResult to true.
 */
using System.Windows;

namespace TimeXServerV._1._0._0.MessageBox
{
    /// <summary>
    /// Interaction logic for PasswordMessageBox.xaml
    /// </summary>
    public partial class PasswordMessageBox : Window
    {
        public PasswordMessageBox()
        {
            InitializeComponent();
        }
        public string Foo { get { return KenwortTB.Password; } }
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, making ShowDialog
            // return true.
            DialogResult = true;
        }
    }
}
