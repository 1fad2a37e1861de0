/*
 * Group editor: the group list is read from the shared database in the constructor and bound in
 * the Loaded handler, and every add, delete or cell edit writes to the database and then rebinds
 * the grid to a fresh query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using TimeXServerV._1._0._0.Classes;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für PageGroup.xaml
    /// </summary>
    public partial class PageGroup : UserControl
    {
        private double size;
        private Databases db = MainWindow.Db;
        private List<GroupeClass> groupe = new List<GroupeClass>();
        public PageGroup(double Size)
        {
            groupe = db.SelectAllGroupe();
            InitializeComponent();
            size = Size - 110;
        }

        private void AddGroupeClick(object sender, RoutedEventArgs e)
        {
            Random rnd = new Random();
            // Next(0, 10000) yields 0 to 9999, so a name like Groupe42 is made; nothing here
            // checks that the name is not already taken.
            int X = rnd.Next(0, 10000);
            db.AddGroupe("Groupe" + X.ToString());
            RefreshGridTablePersonal();
        }

        private void DeleteGroupeClick(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when no row is chosen, which ends in an error toast without a
            // database call.
            GroupeClass grr = (GroupeClass)ClientsDataTable.SelectedItem;
            if (grr == null)
            {
                MainWindow.ToastMessageError("Feld nicht ausgewählt");
                return;
            }
            db.DeleteGroupe(grr.id);
            RefreshGridTablePersonal();
        }




        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ClientsDataTable.ItemsSource = groupe;
            ClientsDataTable.Height = size;
        }

        private void ClientsDataTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Get the DataGrid and the cell's contents.
            GroupeClass grr = (GroupeClass)ClientsDataTable.SelectedItem;
            DataRowView row = e.Row.Item as DataRowView;
            // Get the column index.
            int colIndex = e.Column.DisplayIndex;
            int rowIndex = e.Row.GetIndex();
            // Only manage these columns.
            if (colIndex == 2)
            {
                TextBox cellEdit = e.EditingElement as TextBox;
                DataGridColumn editColumn = e.Column;
                // Only the column at display index 2 is saved, using the selected item's id, so
                // moving that column in the XAML changes which edit is stored.
                db.UpdateClientName(grr.id, cellEdit.Text.ToString());
            }
            // Runs for every edited column, so the grid always shows stored values afterwards.
            RefreshGridTablePersonal();
        }
        public void RefreshGridTablePersonal()
        {
            ClientsDataTable.ItemsSource = db.SelectAllGroupe();
        }

        private void RefreshGrid(object sender, RoutedEventArgs e)
        {
            RefreshGridTablePersonal();
        }
    }
}
