/*
 * Editor for Grunde entries, built like the group page: entries load in the constructor and bind
 * on Loaded, and add, delete and cell edits go through the shared database before the grid is
 * rebound to a fresh query. Renames are only sent when the selected entry is marked editable, and
 * refusals are reported through a snackbar.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für PageGrunde.xaml
    /// </summary>
    public partial class PageGrunde : UserControl
    {
        private double size;
        private Databases db = MainWindow.Db;
        private List<GrundeClass> grundes = new List<GrundeClass>();
        public PageGrunde(double Size)
        {
            grundes = db.SelectAllGrunde();
            InitializeComponent();
            size = Size - 110;
        }



        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            GrundeDataTable.ItemsSource = grundes;
            GrundeDataTable.Height = size;
        }

        private void ToastMessage(string Message)
        {
            var messageQueue = new SnackbarMessageQueue(TimeSpan.FromMilliseconds(2000));
            // Shows the message on the snackbar's own queue for three seconds; if that queue is
            // null nothing appears.
            SnackbarOne.MessageQueue?.Enqueue(Message, null, null, null, false, true, TimeSpan.FromSeconds(3));
        }



        public void RefreshGridTablePersonal()
        {
            GrundeDataTable.ItemsSource = db.SelectAllGrunde();
        }

        private void AddGrundeClick(object sender, RoutedEventArgs e)
        {
            GrundeClass gst = new GrundeClass();
            Random rnd = new Random();
            // Names are Grunde plus a number from 0 to 9999, so two adds can create the same name.
            int X = rnd.Next(0, 10000);
            var grude = "Grunde" + X.ToString();
            db.AddGrunde(grude);
            RefreshGridTablePersonal();
        }

        private void DeleteGrundeClick(object sender, RoutedEventArgs e)
        {
            // A null selection means no row is chosen; the toast reports it and nothing is
            // deleted.
            GrundeClass grr = (GrundeClass)GrundeDataTable.SelectedItem;
            if (grr == null)
            {
                MainWindow.ToastMessageError("Feld nicht ausgewählt");
                return;
            }
            db.DeleteGrunde(grr.id);
            RefreshGridTablePersonal();
        }



        private void ClientsDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Get the DataGrid and the cell's contents.
            GrundeClass grr = (GrundeClass)GrundeDataTable.SelectedItem;
            DataRowView row = e.Row.Item as DataRowView;
            // Get the column index.
            int colIndex = e.Column.DisplayIndex;
            int rowIndex = e.Row.GetIndex();
            // Only manage these columns.
            if (colIndex == 1)
            {
                TextBox cellEdit = e.EditingElement as TextBox;
                DataGridColumn editColumn = e.Column;
                // Debug.WriteLine output only appears in builds with DEBUG defined.
                System.Diagnostics.Debug.WriteLine(cellEdit.Text.ToString());
                System.Diagnostics.Debug.WriteLine(colIndex);
                System.Diagnostics.Debug.WriteLine(grr.edittable);
                // edittable is text and must equal lowercase "true" exactly; any other value,
                // including "True", refuses the edit.
                if (grr.edittable == "true")
                {
                    // EditGrunde reports success as a bool: true rebinds the grid, false shows the
                    // same refusal toast.
                    var grade = db.EditGrunde(cellEdit.Text.ToString(), grr.id, grr.edittable);
                    System.Diagnostics.Debug.WriteLine(grade);
                    if (grade == true)
                    {
                        RefreshGridTablePersonal();
                    }
                    else
                    {
                        ToastMessage("Nur-Zeit-Feld zum Bearbeiten");
                    }

                }
                else
                {
                    ToastMessage("Nur-Zeit-Feld zum Bearbeiten");
                }
            }
            // Rebinds after every edit, so a refused or unhandled change is replaced by the stored
            // value in the grid.
            RefreshGridTablePersonal();
        }
        private void RefreshGrid(object sender, RoutedEventArgs e)
        {
            RefreshGridTablePersonal();
        }

    }

}
