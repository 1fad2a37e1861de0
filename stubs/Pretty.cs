// Stand-in for the Pretty message box library, which no registry here serves: PrettyMessageBox.Show shows a
// WPF MessageBox with the asked buttons and icon and maps the answer.
using System.Windows;

namespace Pretty
{
    public enum ImageOptions { Question, Error, ShieldError, Warning }

    public enum ButtonOptions { PositiveAndNegative, Ok, OK }

    public enum MessageBoxResults { Positive, Negative, Ok }

    public static class PrettyMessageBox
    {
        /// <summary>Yes answers Positive, No Negative, OK Ok; a closed box counts as Negative.</summary>
        public static MessageBoxResults Show(string title, string message, ImageOptions image,
            ButtonOptions buttons = ButtonOptions.Ok, string details = "")
        {
            if (!string.IsNullOrEmpty(details))
                message += "\n" + details;
            MessageBoxButton button = buttons == ButtonOptions.PositiveAndNegative ? MessageBoxButton.YesNo : MessageBoxButton.OK;
            MessageBoxImage icon = image == ImageOptions.Question ? MessageBoxImage.Question
                : image == ImageOptions.Warning ? MessageBoxImage.Warning : MessageBoxImage.Error;
            switch (MessageBox.Show(message, title, button, icon))
            {
                case MessageBoxResult.Yes: return MessageBoxResults.Positive;
                case MessageBoxResult.OK: return MessageBoxResults.Ok;
                default: return MessageBoxResults.Negative;
            }
        }
    }
}
