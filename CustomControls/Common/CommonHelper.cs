/*
 * Turns a message box image choice into what the dialog shows: one of the system's stock icons
 * converted to a WPF bitmap, and a brush for the header. Both methods switch on the same enum. Any
 * value neither method names, such as None, falls to the default branch, which gives no icon and a
 * gray header.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using MediaBrush = System.Windows.Media.Brush;
using MediaBrushes = System.Windows.Media.Brushes;
using ImageSource = System.Windows.Media.ImageSource;

namespace CustomControls.Common
{
    public static class CommonHelper
    {
        /// <summary>
        /// The system's own icon for the image, or null for None.
        /// </summary>
        public static ImageSource GetImageSource(CustMessageBoxImage image)
        {
            Icon icon;
            switch (image)
            {
                case CustMessageBoxImage.Error:
                    icon = SystemIcons.Error;
                    break;
                case CustMessageBoxImage.Question:
                    icon = SystemIcons.Question;
                    break;
                case CustMessageBoxImage.Information:
                    icon = SystemIcons.Information;
                    break;
                case CustMessageBoxImage.Warning:
                    icon = SystemIcons.Warning;
                    break;
                default:
                    // Returning here skips the conversion below, which needs a real icon handle.
                    return null;
            }
            // The Win32 icon handle becomes a WPF BitmapSource at its full size, since
            // Int32Rect.Empty takes no crop, and with default size options.
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// The header background, dark enough for the white title.
        /// </summary>
        public static MediaBrush GetBorderBrush(CustMessageBoxImage image)
        {
            switch (image)
            {
                case CustMessageBoxImage.Error:
                    return MediaBrushes.DarkRed;
                case CustMessageBoxImage.Warning:
                    return MediaBrushes.DarkOrange;
                case CustMessageBoxImage.Question:
                // Question falls through to Information's case, so the two share SteelBlue.
                case CustMessageBoxImage.Information:
                    return MediaBrushes.SteelBlue;
                default:
                    return MediaBrushes.Gray;
            }
        }
    }
}
