/*
 * Lists registered clients in a grid and saves edits to the name column only, through the shared
 * MainWindow.Db. The list is queried in the constructor and bound on load. After each edit the
 * grid is rebound to a fresh query.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// Interaktionslogik für Clients.xaml
    /// </summary>
    public partial class Clients : System.Windows.Controls.UserControl
    {
        private double size = 0.0;
        private Databases db = MainWindow.Db;
        List<Client> clients = new List<Client>();
        public Clients(double Size)
        {
            clients = db.SelectAllClient();

            this.InitializeComponent();
            // Grid height is the passed size less 110, and it is applied on load.
            this.size = Size - 110;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ClientsDataTable.ItemsSource = clients;
            ClientsDataTable.Height = size;
        }

        private void ClientsDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            Client selectedPage = (Client)ClientsDataTable.SelectedItem;
            DataRowView rowView = e.Row.Item as DataRowView;
            int colIndex = e.Column.DisplayIndex;
            int rowIndex = e.Row.GetIndex();

            // Only display index 2 is saved, and its text is not checked. Edits in other columns
            // are just reloaded away.
            if (colIndex == 2)
            {
                var textBox = e.EditingElement as TextBox;
                var column = e.Column;

                MainWindow.ToastMessageSuccess("Anmeldeplatz aktualisiert");
                db.UpdateClientName(selectedPage.id, textBox.Text.ToString());
            }
            RefreshGridTablePersonal();
        }

        public void RefreshGridTablePersonal()
        {
            // Binds a new query result, not the list loaded in the constructor.
            ClientsDataTable.ItemsSource = db.SelectAllClient();
        }
    }
}
