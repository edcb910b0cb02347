using System;
using System.IO;

namespace TimeMaster.Helpers
{
    public static class LogWriter
    {
        /// <summary>
        /// The log folder, ending in a separator.
        /// </summary>
        public static string GetTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "TimeMaster") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Appends one time-stamped line to the log file that App empties at each start.
        /// </summary>
        public static void LogMessageToFile(string message)
        {
            File.AppendAllText(GetTempPath() + "My Log File.txt",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
        }
    }
}
