/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace TimeXServerV._1._0._0.View
{
    public partial class PrintTimeX : UserControl
    {
        public PrintTimeX()
        {
            // Named XAML elements are unset until this call runs.
            InitializeComponent();
        }
    }

   
}
