using MaterialDesignThemes.Wpf;
using System.Windows;
namespace TimeXServerV._1._0._0.Modals
{
    /// <summary>
    /// Lógica de interacción para Password.xaml
    /// </summary>
    public partial class Password : Window
    {
        public Password()
        {
            // Loads Password.xaml; without this call the window shows no content.
            InitializeComponent();
        }
    }
}
