using System.Windows;

namespace TimeXServerV._1._0._0.Modals
{
    public enum MessageType { Error }

    public enum MessageButtons { Ok }

    /// <summary>
    /// Interaction logic for MessageBoxCustom.xaml: the message, titled by its type, and an OK button that
    /// closes it.
    /// </summary>
    public partial class MessageBoxCustom : Window
    {
        public MessageBoxCustom(string message, MessageType type, MessageButtons buttons)
        {
            InitializeComponent();
            Title = type.ToString();
            MessageText.Text = message;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
