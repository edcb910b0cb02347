/*
 * Code-behind for a screen with a frequency text box and a frequency slider. The text filter lets
 * only digits with at most one point and six decimals through. Slider presses and releases go as
 * commands to the TimeMasterViewModel in DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using TimeMaster.ViewModel;

namespace TimeMaster.View
{
    /// <summary>
    /// Interaction logic for View3.xaml
    /// </summary>
    public partial class View3 : UserControl
    {
        public View3()
        {
            InitializeComponent();
        }

        private void IsNumberAllowed(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex(@"^[.][0-9]{1,6}$|^[0-9]*[.]{0,1}[0-9]{0,6}$");
            // Tests the text after the keystroke replaces the selection. For example, typing a
            // second point into 3.2 gives 3.2., which matches neither alternative and is blocked.
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }

        /// <summary>
        /// Preview events tunnel, so the view model hears of the press before the slider handles
        /// it.
        /// </summary>
        private void FreqSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderFreqMouseDown.Execute(null);
        }

        /// <summary>
        /// The release runs the matching command, closing the pair the press opened.
        /// </summary>
        private void FreqSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderFreqMouseUp.Execute(null);
        }
    }
}
