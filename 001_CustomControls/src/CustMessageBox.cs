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
}
