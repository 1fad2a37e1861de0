using System.Windows.Controls;

namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// Interação lógica para Hilfe.xaml
    /// </summary>
    public partial class Hilfe : UserControl
    {
        public Hilfe()
        {
            // Loads the Hilfe.xaml layout; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
