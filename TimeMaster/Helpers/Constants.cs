using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TimeMaster.Helpers
{
    public static class Constants
    {
        public const string Logo = "pack://application:,,,/TimeMaster;component/Resources/Logo.png";
        public const string BottomScr = "pack://application:,,,/TimeMaster;component/Resources/BottomScr.png";
        public const string SiT6702BoardImage = "pack://application:,,,/TimeMaster;component/Resources/SiT6702Board.png";
        public const string SiT6701DemoBoardImage = "pack://application:,,,/TimeMaster;component/Resources/SiT6701DemoBoard.png";
        public const string PriteDexWebSiteUri = "http://www.example.com/";

        /// <summary>
        /// Parsed as a number in en-US by SoftwareUpdateInfo.
        /// </summary>
        public const string CurrentAppVersionShort = "1.0";

        /// <summary>
        /// The folder that holds the update description, the release notes and the new file. It is
        /// fetched over HTTPS, so the installer that is started comes from the checked server.
        /// </summary>
        public const string UpdateServerUri = "https://updates.example/TimeMaster/Update/";

        /// <summary>
        /// Where the update is downloaded to; it ends in a separator.
        /// </summary>
        public static readonly string UpdateFilesFolder = Path.GetTempPath();

        public static class BusyStyles
        {
            /// <summary>
            /// Made on whichever thread touches it first and sealed, so that the UI thread can
            /// apply it.
            /// </summary>
            public static readonly Style ProgressBarStyle = CreateProgressBarStyle();

            private static Style CreateProgressBarStyle()
            {
                Style style = new Style(typeof(ProgressBar));
                style.Setters.Add(new Setter(RangeBase.MinimumProperty, 0d));
                style.Setters.Add(new Setter(RangeBase.MaximumProperty, 100d));
                style.Setters.Add(new Setter(FrameworkElement.HeightProperty, 20d));
                style.Seal();
                return style;
            }
        }
    }
}
