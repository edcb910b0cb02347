using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CustomControls
{
    /// <summary>
    /// The band below a CustWindow's content: a text block handed in by the caller and an image.
    /// </summary>
    public partial class Footer : UserControl
    {
        private string footerImageSrc;

        public Footer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A pack URI string of the image.
        /// </summary>
        public string FooterImageSrc
        {
            get { return footerImageSrc; }
            set
            {
                footerImageSrc = value;
                FooterImage.Source = new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            }
        }

        public TextBlock FooterTextBlock
        {
            get { return FooterTextHost.Content as TextBlock; }
            set { FooterTextHost.Content = value; }
        }
    }
}
