/*
 * Shows every customer returned by the database as a card in a stack panel, and turns a card's
 * button click into a monthly log print. The constructor fetches the users and builds each card by
 * joining XAML text with escaped user values, then parsing it with XamlReader. It then sizes the
 * panel from the height passed in. Each card's button carries a tag of the form Month:ID:cardID.
 * PrintMonth splits such tags on colons and hands the ID, with the current month's first and last
 * day, to the shared PrintDocument instance.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using TimeXServerV._1._0._0.Classes;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für Prints.xaml
    /// </summary>
    public partial class Prints : UserControl
    {
        /// <summary>
        /// One instance serves every print request made from this control.
        /// </summary>
        PrintDocument printDocument = new PrintDocument();
        private List<User> userList;
        private Databases db = new Databases();
        public List<User> UserList
        {
            get { return userList; }
            set { userList = value; }
        }

        private double size;
        public Prints(double Size)
        {
            InitializeComponent();
            // The cast requires SelectAllKunden to return a List<User> at runtime; any other
            // collection type throws InvalidCastException here.
            UserList = (List<User>)db.SelectAllKunden();

            foreach (var item in UserList)
            {
                addCardsUser(item.vorname, item.nachname, item.cardID, item.foto);
            }
            // The panel height is the given size less 110, e.g. 800 gives 690; it is set only
            // after all cards have been added.
            size = Size - 110;
            stackPanel.Height = size;
        }

        private BitmapImage LoadDefaultImageKunden(string imageLocation)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // The photo path is absolute; an empty or relative one shows the placeholder, so
            // the cards of all users are built.
            Uri photo;
            bitmap.UriSource = Uri.TryCreate(imageLocation, UriKind.Absolute, out photo) ? photo : new Uri("pack://application:,,,/Images/placeholder.png");
            bitmap.EndInit();
            return bitmap;
        }

        public void addCardsUser(string Name, string Surname, string CardID, string Foto)
        {
            MaterialDesignThemes.Wpf.Card card;
            StringBuilder sb = new StringBuilder();
            BitmapImage imSource = LoadDefaultImageKunden(Foto);
            // Every value spliced into the markup is escaped, because SecurityElement.Escape turns
            // <, >, &, quotes and apostrophes into entities; unescaped, a quote in a path or ID
            // would end the attribute early and make the parse fail.
            string safeSource = SecurityElement.Escape(imSource?.ToString());
            string safeCardID = SecurityElement.Escape(CardID);
            string safeSurname = SecurityElement.Escape(Surname);

            // The root element declares both the WPF and Material Design namespaces itself because
            // XamlReader.Parse reads the string on its own, without the namespaces of Prints.xaml;
            // the button tag Month:ID:cardID is the format PrintMonth splits.
            sb.Append("<materialDesign:Card xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:materialDesign='http://materialdesigninxaml.net/winfx/xaml/themes' Width='200' Margin='5'>" +
                                            "<Grid>" +
                                                "<Grid.RowDefinitions>" +
                                                        "<RowDefinition Height='140'/>" +
                                                        "<RowDefinition Height='*'/>" +
                                                        "<RowDefinition Height='Auto'/>" +
                                                    "</Grid.RowDefinitions>" +
                                                "<Image Source='" + safeSource + "' Height='140' Width='196'" +
                                                    " Stretch='UniformToFill'/>" +
                                                "<StackPanel Grid.Row='1' Margin='5' >" +
                                                "<TextBlock Margin='10' FontSize='10' FontWeight='Bold'> ID: " + safeCardID + " </TextBlock>" +
                                                    "<TextBlock TextWrapping='Wrap' FontWeight='Bold' VerticalAlignment='Center'" +
                                                            " Text='' Margin='10'>" + safeSurname + "</TextBlock>" +
                                                "</StackPanel>" +
                                                "<StackPanel HorizontalAlignment='Stretch' Grid.Row='2' Orientation='Vertical' Margin='8'>" +
                                                    "<Button Padding='10 0' Tag='Month:ID:" + safeCardID + "' Content='GESAMT PRO MONAT'></Button>" +
                                                "</StackPanel>" +
                                            "</Grid>" +
                                        "</materialDesign:Card>");
            Debug.WriteLine(sb);
            // Parse throws a XamlParseException if the assembled markup is malformed, which would
            // stop the constructor's loop partway through.
            card = (MaterialDesignThemes.Wpf.Card)XamlReader.Parse(sb.ToString());
            stackPanel.Children.Add(card);
        }

        private void CalendarClick(object sender, RoutedEventArgs e)
        {
        }


        private void PrintMonth(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            
            if (btn != null)
            {
                if (((Button)sender).Tag != null)
                {
                    string tag = ((Button)sender).Tag.ToString();

                    // A tag containing ID must have at least three colon-separated parts, since
                    // Args[2] is read without a length check; the first part selects Day, Month or
                    // Year, and only Month leads to a print.
                    if (tag.Contains("ID"))
                    {
                        string[] Args = tag.Split(':');
                        string ID = Args[2];
                        string save = ((Button)sender).Content.ToString();
                        if (Args[0] == "Day")
                        {
                            Debug.WriteLine("Day");
                        }
                        if (Args[0] == "Month")
                        {
                            // firstDay is day 1 of the current month; adding a month and
                            // subtracting a day gives that month's last day, e.g. the 30th for a
                            // 30-day month or the 29th in a leap-year February, so the inclusive
                            // range spans the whole month in yyyy-MM-dd form.
                            DateTime firstDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                            printDocument.PrintAllLogsKundenDateRange(ID, firstDay.ToString("yyyy-MM-dd"), firstDay.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd"));
                        }
                        if (Args[0] == "Year")
                        {
                            Debug.WriteLine("Year");
                        }

                    }
                    //alle arbeitszeiten werden ausgegeben sortiert nach Karte
                    if (tag.Contains("MonthAll"))
                    {
                        // This check runs independently of the ID branch, so a tag matching both
                        // conditions would start both prints.
                        printDocument.PrintAllLogsDemo();

                    }
                }
            }
        }


        protected void SaveData(byte[] Data)
        {
            // The relative name resolves against the current working directory, and any existing
            // file there ends up holding only Data.
            File.Create("Foo.pdf").Dispose();
            File.WriteAllBytes("Foo.pdf", Data);
        }
    }
}
