/*
 * Downloads a URL synchronously into a folder and raises progress percentages on the calling
 * thread while the copy runs. DownloadEventArgs carries each percentage to ProgressChanged
 * subscribers. A report of 0 is sent first, then one report after each chunk when the length is
 * known, and finally 100 once the streams are closed.
 */
using System;
using System.IO;
using System.Net;

namespace TimeMaster.Helpers.Update
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);

    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(int percentDone)
        {
            PercentDone = percentDone;
        }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int PercentDone { get; private set; }
    }

    public class FileDownloader
    {
        public event DownloadProgressHandler ProgressChanged;

        /// <summary>
        /// Saves the file that the URL names into the folder, reporting progress as it goes, and
        /// returns when the file is complete.
        /// </summary>
        public void Download(string url, string folder)
        {
            // The file name is the last segment of the URL's path. File.Create overwrites any
            // existing file of that name in the folder.
            string path = Path.Combine(folder, Path.GetFileName(new Uri(url).LocalPath));
            WebRequest request = WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(path))
            {
                long total = response.ContentLength;
                long done = 0;
                byte[] buffer = new byte[8192];
                int read;
                OnProgressChanged(0);
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    done += read;
                    // ContentLength is -1 when the server does not give a length; in that case
                    // only the 0 and 100 reports occur.
                    if (total > 0)
                    {
                        // Multiplying before dividing, in long, keeps the precision. For example,
                        // with a total of 20000, the first 8192 bytes give 819200 / 20000 = 40.
                        OnProgressChanged((int)(done * 100 / total));
                    }
                }
            }
            OnProgressChanged(100);
        }

        private void OnProgressChanged(int percentDone)
        {
            // Copying the handler to a local keeps the check and the call on the same delegate,
            // even if a subscriber leaves between them.
            DownloadProgressHandler handler = ProgressChanged;
            if (handler != null)
            {
                handler(this, new DownloadEventArgs(percentDone));
            }
        }
    }
}
