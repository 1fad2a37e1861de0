using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TimeXServerV._1._0._0.MessageBox;
using TimeXServerV._1._0._0.View;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>The database that the pages share.</summary>
        internal static readonly Databases Db = new Databases();

        /// <summary>
        /// The toasts go to this window; Application.Current.MainWindow is not used, since PrintPDF swaps it while
        /// its print dialog is open.
        /// </summary>
        private static MainWindow window;

        public MainWindow()
        {
            InitializeComponent();
            window = this;
            // A restore goes back to how the data stood at this start.
            Db.BackUPForAdmin();
            MainContent.Content = new DashboardPage(ActualHeight);
        }

        public static void ToastMessageSuccess(string message) => Toast(message, Brushes.SeaGreen);

        public static void ToastMessageError(string message) => Toast(message, Brushes.Firebrick);

        private static void Toast(string message, Brush background)
        {
            var content = new Label { Content = message, Background = background, Foreground = Brushes.White, Padding = new Thickness(16, 8, 16, 8) };
            window.SnackbarMain.MessageQueue.Enqueue(content, null, null, null, false, true, TimeSpan.FromSeconds(3));
        }

        private void DashboardClick(object sender, RoutedEventArgs e) => MainContent.Content = new DashboardPage(ActualHeight);

        private void PersonalClick(object sender, RoutedEventArgs e) => MainContent.Content = new Personal(ActualHeight);

        private void LogsClick(object sender, RoutedEventArgs e) => MainContent.Content = new Logs(ActualHeight);

        private void AdminLogsClick(object sender, RoutedEventArgs e)
        {
            var box = new PasswordMessageBox { Owner = this };
            if (box.ShowDialog() != true)
                return;
            if (box.Foo == "ADMIN_PASSWORD")
                MainContent.Content = new AdminLogs(ActualHeight);
            else
                ToastMessageError("Wrong Password");
        }

        private void ClientsClick(object sender, RoutedEventArgs e) => MainContent.Content = new Clients(ActualHeight);

        private void GrundeClick(object sender, RoutedEventArgs e) => MainContent.Content = new PageGrunde(ActualHeight);

        private void GroupeClick(object sender, RoutedEventArgs e) => MainContent.Content = new PageGroup(ActualHeight);

        private void PrintsClick(object sender, RoutedEventArgs e) => MainContent.Content = new Prints(ActualHeight);

        /// <summary>SuperAdminMessageBox restores the backup when its OK is pressed with the right password.</summary>
        private void RestoreBackupClick(object sender, RoutedEventArgs e) => new SuperAdminMessageBox { Owner = this }.ShowDialog();
    }
}
