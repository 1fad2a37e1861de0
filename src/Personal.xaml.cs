/*
 * Shows customer accounts from the shared MainWindow.Db in a grid and handles the add, view, edit
 * and delete actions. Add, view and edit replace this control's Content with another page, passing
 * the selected User and the already reduced size. View, edit and delete need a selected row and
 * show an error toast without one. Delete asks for confirmation first, and the grid is reloaded
 * afterwards whatever the answer.
 */
using MaterialDesignThemes.Wpf;
using Pretty;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using TimeXServerV._1._0._0.View;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// Interaktionslogik für Personal.xaml
    /// </summary>
    public partial class Personal : System.Windows.Controls.UserControl
    {
        private double size = 0.0;
        private Databases db = MainWindow.Db;
        public List<User> UserList { get; set; }

        public Personal(double Size)
        {
            this.InitializeComponent();
            // The size is reduced by 110 here and passed on unchanged to the pages opened from
            // this view.
            this.size = Size - 110;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshGridTablePersonal();
        }

        public void RefreshGridTablePersonal()
        {
            // Height is set on every refresh, not only on first load.
            PersonalDataTable.ItemsSource = db.SelectAllKunden();
            PersonalDataTable.Height = size;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        private void AddUserClick(object sender, RoutedEventArgs e)
        {
            // Replacing Content swaps the whole view for the add page, so this control no longer
            // shows the grid.
            this.Content = new PersonalAddPage(size);
        }

        private void ViewUser(object sender, RoutedEventArgs e)
        {
            User select = (User)PersonalDataTable.SelectedItem;

            if (select != null)
            {
                this.Content = new PersonalViewPage(select, size);
            }
            else
            {
                MainWindow.ToastMessageError("Feld nicht ausgewählt");
            }
        }

        private void EditUserClick(object sender, RoutedEventArgs e)
        {
            User select = (User)PersonalDataTable.SelectedItem;

            if (select != null)
            {
                this.Content = new PersonalEdit(select, size);
            }
            else
            {
                MainWindow.ToastMessageError("Feld nicht ausgewählt");
            }
        }

        private void DeleteUserClick(object sender, RoutedEventArgs e)
        {
            User select = (User)PersonalDataTable.SelectedItem;

            if (select == null)
            {
                MainWindow.ToastMessageError("Feld nicht ausgewählt");
            }
            else
            {
                var box = PrettyMessageBox.Show("Löschen?", "Benutzerkonto Löschen?", ImageOptions.Question, ButtonOptions.PositiveAndNegative, "");
                Debug.WriteLine(box.ToString());

                // The dialog result is compared by its string form. Any answer other than
                // "Positive" counts as cancel, and nothing is deleted.
                if (box.ToString() == "Positive")
                {
                    MainWindow.ToastMessageSuccess("Benutzerkonto gelöscht");
                    db.DeleteKunden(select.id);
                }
                else
                {
                    MainWindow.ToastMessageSuccess("Benutzerkonto gelöscht Abbrechen");
                }
            }
            // Reloads after a delete, a cancel and the no-selection error alike.
            RefreshGridTablePersonal();
        }

        private void RefreshGrid(object sender, RoutedEventArgs e)
        {
            MainWindow.ToastMessageSuccess("Tabelle aktualisiert");
            RefreshGridTablePersonal();
        }

        private void PersonalDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            
        }
    }
}
