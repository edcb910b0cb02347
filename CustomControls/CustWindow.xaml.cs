using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// A window with a Header on top, a Footer at the bottom and the content between them; its
    /// title is the header's.
    /// </summary>
    public partial class CustWindow : Window
    {
        public CustWindow(Header leftHeader, Footer leftFooter, object content)
        {
            InitializeComponent();
            HeaderHost.Content = leftHeader;
            FooterHost.Content = leftFooter;
            ContentHost.Content = content;
            Title = leftHeader.Title;
        }

        public object ContentCustom
        {
            get { return ContentHost.Content; }
        }

        public WindowStyle WindowStyleCustom
        {
            get { return WindowStyle; }
            set { WindowStyle = value; }
        }
    }
}
