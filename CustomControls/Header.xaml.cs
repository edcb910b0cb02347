using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CustomControls
{
    /// <summary>
    /// The band above a CustWindow's content: an image and the window's title.
    /// </summary>
    public partial class Header : UserControl
    {
        private string headerImageSrc;

        public Header()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A pack URI string of the image.
        /// </summary>
        public string HeaderImageSrc
        {
            get { return headerImageSrc; }
            set
            {
                headerImageSrc = value;
                HeaderImage.Source = new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            }
        }

        public string Title
        {
            get { return TitleTBlock.Text; }
            set { TitleTBlock.Text = value; }
        }
    }
}
