using System.Windows;
using CustomControls;

namespace TimeMaster.Helpers
{
    public static class CommonHelpers
    {
        /// <summary>
        /// Shows the message on the application's dispatcher from any thread; true when the
        /// affirmative button was chosen.
        /// </summary>
        public static bool ShowMessageFromThread(string text, string title, CustMessageBoxButton button, CustMessageBoxImage image)
        {
            return Application.Current.Dispatcher.Invoke(() => CustMessageBox.Show(text, title, button, image));
        }

        public static bool ShowMessageFromThread(string text, string title, CustMessageBoxImage image)
        {
            return ShowMessageFromThread(text, title, CustMessageBoxButton.OK, image);
        }
    }
}
