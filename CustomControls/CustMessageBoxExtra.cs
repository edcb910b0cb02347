/*
 * Shows CustMessageBoxExtraWindow modally, with a caller-titled extra button, and returns the
 * result that closed it; ShowDialog blocks until then.
 */
namespace CustomControls
{
    public enum CustMessageBoxExtraResult
    {
        Close,
        Yes,
        No,
        Extra
    }

    public static class CustMessageBoxExtra
    {
        public static CustMessageBoxExtraResult Show(string text, string title, string extraButtonTitle, CustMessageBoxImage image)
        {
            var win = new CustMessageBoxExtraWindow(text, title, extraButtonTitle, image);
            win.ShowDialog();
            return win.DialogResultCust;
        }
    }
}
