/*
 * Dashboard user control that loads its XAML layout and keeps the height it is given, less 110, in
 * size.
 */
using System.Windows.Controls;

namespace TimeXServerV._1._0._0.View
{
    /// <summary>
    /// Interaktionslogik für Dashboard.xaml
    /// </summary>
    public partial class Dashboard : UserControl
    {
        private double size;
        public Dashboard(double Size)
        {
            InitializeComponent();
            size = Size-110;
        }
    }
}
