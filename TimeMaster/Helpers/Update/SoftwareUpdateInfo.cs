/*
 * Checks a released version number against the running application's version and, when the release
 * is newer, asks the user whether to update, optionally shows release notes, then downloads and
 * launches the update. The check path wraps everything in one handler that shows the error and
 * re-enables the view. Update disables the view and reports download progress, runs the downloaded
 * file, then queues the application to close.
 */
using System;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using TimeMaster.Properties;
using CustomControls;

namespace TimeMaster.Helpers.Update
{
    [Serializable]
    public class SoftwareUpdateInfo
    {
        /// <summary>
        /// Compared as a number with the running version, so a Version of 2.1 against a running 2.0
        /// starts the update prompt.
        /// </summary>
        public double Version { get; set; }
        /// <summary>
        /// Appended to the update server address to form the download address; only its file-name
        /// part names the local copy.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// ask decides whether the up-to-date message appears when no newer version exists;
        /// non-empty updateNotes add an OK/Cancel step where Cancel stops the update.
        /// </summary>
        public void CheckSoftwareUpdate(bool ask, string updateNotes)
        {
            try
            {
                // Parse failures in GetMajorAppVersion and any exception from Update land in the
                // outer catch.
                if (Version > GetMajorAppVersion())
                {
                    bool isUpdate = CommonHelpers.ShowMessageFromThread("Time Master software needs to be updated.\n\nWould you like to update software?", "Update notification", CustMessageBoxButton.YesNo, CustMessageBoxImage.Question);
                    if (isUpdate)
                    {
                        bool isContinue = true;

                        if (!string.IsNullOrEmpty(updateNotes))
                            isContinue = CommonHelpers.ShowMessageFromThread(updateNotes, "Release Notes", CustMessageBoxButton.OKCancel, CustMessageBoxImage.Information);

                        if (isContinue)
                            Update();
                    }
                }
                else
                {
                    // Failures while showing the up-to-date message are swallowed here so they
                    // never reach the failure message below.
                    try
                    {
                        if (ask)
                            CommonHelpers.ShowMessageFromThread("Time Master software is up to date.", "Update notification", CustMessageBoxImage.Information);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                (Application.Current as App).TimeMasterViewModel.SetIsEnableViewMethod(true);
                // The view is re-enabled first because Update may already have disabled it before
                // the exception.
                CommonHelpers.ShowMessageFromThread("Software update failed.\n\n" + ex.Message, "Update notification", CustMessageBoxImage.Error);
            }
        }

        public void Update()
        {
            // Without a connection only a message is shown and the view state stays unchanged.
            if (InternetConnection.CheckConnection)
            {
                (Application.Current as App).TimeMasterViewModel.SetBusyStyleMethod(Constants.BusyStyles.ProgressBarStyle);
                (Application.Current as App).TimeMasterViewModel.SetIsEnableViewMethod(false);
                (Application.Current as App).TimeMasterViewModel.SetBusyTitleMethod("Downloading software update");
                // For File "builds/setup.exe" this is "setup.exe" inside the update folder, the
                // path started below.
                string updateFile = Path.Combine(Constants.UpdateFilesFolder, Path.GetFileName(File));
                // Removes any earlier copy so the file started below comes from this download.
                System.IO.File.Delete(updateFile);
                FileDownloader fileDownloader = new FileDownloader();
                fileDownloader.ProgressChanged += (snd, ea) => (Application.Current as App).TimeMasterViewModel.SetProgressMethod(ea.PercentDone);
                fileDownloader.Download(Constants.UpdateServerUri + File, Constants.UpdateFilesFolder);
                // Runs only after Download returns; the close is queued through the dispatcher so
                // it runs after this call unwinds.
                Process.Start(updateFile);
                Action action = (Application.Current as App).CloseApp;
                (Application.Current as App).Dispatcher.BeginInvoke(action);
            }
            else
                CommonHelpers.ShowMessageFromThread("Please check your internet connection and try again.", "Internet connection", CustMessageBoxImage.Information);
        }

        private double GetMajorAppVersion()
        {
            // Parses with en-US rules so "2.5" reads as 2.5 even where the user's locale uses a
            // comma as decimal separator.
            return System.Convert.ToDouble(Constants.CurrentAppVersionShort, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
        }
    }
}
