/*
 * Code-behind for View1 that filters typed characters in its text boxes and forwards slider mouse
 * presses and releases to commands on the TimeMasterViewModel in DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using TimeMaster.Model;
using TimeMaster.ViewModel;

namespace TimeMaster.View
{
    /// <summary>
    /// Interaction logic for View1.xaml
    /// </summary>
    public partial class View1 : UserControl
    {
        public View1()
        {
            InitializeComponent();
        }

        private void IsNumberAllowed(object sender, TextCompositionEventArgs e)
        {
            // Tests the text as it would read with the keystroke in place of the selection; after
            // one dot at most six digits are kept, so "1.234567" refuses another digit.
            var regex = new Regex(@"^[.][0-9]{1,6}$|^[0-9]*[.]{0,1}[0-9]{0,6}$");
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }

        /// <summary>
        /// Preview events fire before the slider handles the press; if DataContext is not a
        /// TimeMasterViewModel, the cast yields null and this throws.
        /// </summary>
        private void FreqSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderFreqMouseDown.Execute(null);
        }

        /// <summary>
        /// Releasing the mouse runs SliderFreqMouseUp, pairing with the press handler above; the
        /// pull slider handlers follow the same pattern.
        /// </summary>
        private void FreqSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderFreqMouseUp.Execute(null);
        }

        private void PullSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderPullMouseDown.Execute(null);
        }

        private void PullSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderPullMouseUp.Execute(null);
        }

        private void IsTextAllowed(object sender, TextCompositionEventArgs e)
        {
            // Like IsNumberAllowed, but the minus sign counts as a digit anywhere and up to seven
            // places may follow the dot: "-12.5" passes, and so does "1-2", since the position of
            // '-' is not checked.
            Regex regex = new Regex(@"^[.][0-9-]{1,7}$|^[0-9-]*[.]{0,1}[0-9-]{0,7}$");//Delta range
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }
    }
}
