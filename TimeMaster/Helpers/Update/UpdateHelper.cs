/*
 * Checks for a newer program version without blocking the caller. A background thread downloads an
 * XML description and the release notes from the update folder, deserializes the description, and
 * passes both to it. When a download fails, the user is told only if the check was requested with
 * ask set; otherwise the failure passes silently.
 */
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using CustomControls;

namespace TimeMaster.Helpers.Update
{
    public static class UpdateHelper
    {
        public const string UpdateInfoFile = "SoftwareUpdateInfo.xml";
        public const string ReleaseNotesFile = "ReleaseNotes.txt";

        /// <summary>
        /// Returns at once; on a thread of its own, fetches the update description and the release
        /// notes from the update server and hands them to CheckSoftwareUpdate.
        /// </summary>
        public static void AsyncCheckUpdateOnServer(bool ask)
        {
            // IsBackground lets the process exit while a slow download is still pending, rather
            // than the thread keeping it alive.
            Thread thread = new Thread(() => CheckUpdateOnServer(ask));
            thread.IsBackground = true;
            thread.Start();
        }

        private static void CheckUpdateOnServer(bool ask)
        {
            SoftwareUpdateInfo updateInfo;
            string updateNotes;
            try
            {
                // Both files come through one client. If the notes fail after the description
                // succeeded, the whole check is dropped with no partial result.
                using (WebClient client = new WebClient())
                {
                    string description = client.DownloadString(Constants.UpdateServerUri + UpdateInfoFile);
                    updateInfo = (SoftwareUpdateInfo)new XmlSerializer(typeof(SoftwareUpdateInfo)).Deserialize(new StringReader(description));
                    updateNotes = client.DownloadString(Constants.UpdateServerUri + ReleaseNotesFile);
                }
            }
            catch (WebException)
            {
                if (ask)
                {
                    CommonHelpers.ShowMessageFromThread("Please check your internet connection and try again.", "Internet connection", CustMessageBoxImage.Information);
                }
                return;
            }
            // This call still runs on the worker thread, not the UI thread.
            updateInfo.CheckSoftwareUpdate(ask, updateNotes);
        }
    }
}
