/*
 * Dashboard summary page that runs each count query on the shared database once, in the
 * constructor, and writes each result as text into its label; the figures stay as they were until
 * a new page is built.
 */
using System.Windows.Controls;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für DashboardPage.xaml
    /// </summary>
    public partial class DashboardPage : UserControl
    {
        double size;
        Databases db = MainWindow.Db;
        public DashboardPage(double size)
        {
            InitializeComponent();
            GrundCount.Content = db.CountAllGrunde().ToString();
            BesucheAll.Content = db.CountAllBesuche().ToString();
            UsersRegistreted.Content = db.CountAllKunden().ToString();
            ClientsAll.Content = db.CountAllClient().ToString();
            OnWork.Content = db.CountAllOnWork().ToString();
            OutOFWork.Content = db.CountAllOutWork().ToString();
            autologoutCountAll.Content = db.CountAllAutolog().ToString();
            this.size = size;
        }
    }
}
