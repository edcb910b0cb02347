using System.Windows;

namespace CustomControls
{
    public enum CustMessageBoxButton
    {
        OK,             // Buton Ok
        OKCancel,       // Buton Ok ve Cancel
        YesNo,          // Buton Yes ve No
        Close,          // Buton Close
        CloseRetry,     // Buton Close ve Retry
        ContinueCancel  // Buton Continue ve Cancel
    }

    /// <summary>
    /// Selects both the message icon and the header background of the dialog.
    /// </summary>
    public enum CustMessageBoxImage
    {
        Error,
        Question,
        Information,
        None,
        Warning
    }

    /// <summary>
    /// Shows a message in the library's own dialog, CustMessageBoxExtraWindow.
    /// </summary>
    public static class CustMessageBox
    {
        public static bool Show(string text, string title, CustMessageBoxImage image)
        {
            return Show(text, title, CustMessageBoxButton.OK, image);
        }

        /// <summary>
        /// True when the affirmative button (OK, Yes, Retry or Continue) was chosen; closing the
        /// dialog from its header gives false.
        /// </summary>
        public static bool Show(string text, string title, CustMessageBoxButton button, CustMessageBoxImage image)
        {
            var win = new CustMessageBoxExtraWindow(text, title, string.Empty, image);
            win.ExtraBtn.Visibility = Visibility.Collapsed;
            switch (button)
            {
                case CustMessageBoxButton.OK:
                    win.YesBtn.Content = "OK";
                    win.NoBtn.Visibility = Visibility.Collapsed;
                    break;
                case CustMessageBoxButton.OKCancel:
                    win.YesBtn.Content = "OK";
                    win.NoBtn.Content = "Cancel";
                    break;
                case CustMessageBoxButton.Close:
                    win.YesBtn.Visibility = Visibility.Collapsed;
                    win.NoBtn.Content = "Close";
                    break;
                case CustMessageBoxButton.CloseRetry:
                    win.YesBtn.Content = "Retry";
                    win.NoBtn.Content = "Close";
                    break;
                case CustMessageBoxButton.ContinueCancel:
                    win.YesBtn.Content = "Continue";
                    win.NoBtn.Content = "Cancel";
                    break;
            }
            win.ShowDialog();
            return win.DialogResultCust == CustMessageBoxExtraResult.Yes;
        }
    }
}
