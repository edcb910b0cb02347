namespace TimeMaster.Helpers.Update
{
    /// <summary>
    /// Standard sender and event-args shape, so handlers fit the usual .NET event signature.
    /// </summary>
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
