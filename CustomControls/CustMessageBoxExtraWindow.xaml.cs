/*
 * Runs a modal message window whose header, text, icon and top border colour come from the
 * constructor arguments. Each button handler stores its result through DialogResultCust, whose
 * setter also closes the window, so one click both records the choice and ends ShowDialog for the
 * caller. The header can be dragged to move the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using CustomControls.Common;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for CustMessageBoxExtraWindow.xaml
    /// </summary>
    public partial class CustMessageBoxExtraWindow : Window
    {
        /// <summary>
        /// Starts at Close, the enum's zero value, so a window closed without any button handler
        /// running reports Close.
        /// </summary>
        private CustMessageBoxExtraResult dialogResultCust;
        public CustMessageBoxExtraResult DialogResultCust
        {
            get { return dialogResultCust; }
            set
            {
                dialogResultCust = value;
                // Closing here ends ShowDialog, so set this only once the result is final.
                Close();
            }
        }

        public CustMessageBoxExtraWindow(string text, string title, string extraBtnTitle, CustMessageBoxImage image)
        {
            InitializeComponent();

            ExtraBtn.Content = extraBtnTitle;
            Title = title;
            TitleTBlock.Text = title;
            this.MessageTextTBlock.Text = text;
            MessageIcon.Source = CommonHelper.GetImageSource(image);
            TopBorder.Background = CommonHelper.GetBorderBrush(image);
        }

        private void YesBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResultCust = CustMessageBoxExtraResult.Yes;
        }

        private void NoBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResultCust = CustMessageBoxExtraResult.No;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResultCust = CustMessageBoxExtraResult.Close;
        }

        private void ExtraBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResultCust = CustMessageBoxExtraResult.Extra;
        }

        private void TopHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
