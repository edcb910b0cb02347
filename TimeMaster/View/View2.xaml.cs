/*
 * Code-behind for a screen with numeric text boxes and a pull slider. Two input filters reject a
 * keystroke when the text it would produce is malformed. Mouse presses and releases on the slider
 * are forwarded as commands to the TimeMasterViewModel in DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using TimeMaster.ViewModel;

namespace TimeMaster.View
{
    /// <summary>
    /// Interaction logic for View2.xaml
    /// </summary>
    public partial class View2 : UserControl
    {
        public View2()
        {
            InitializeComponent();
        }

        private void IsNumberAllowed(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex(@"^[.][0-9]{1,6}$|^[0-9]*[.]{0,1}[0-9]{0,6}$");
            // Builds the text as it would be after the keystroke by removing the selection and
            // inserting the typed text at the caret. For example, typing 9 at the end of 12.34567
            // gives 12.345679, with six decimals, which is accepted; a seventh decimal fails, and
            // Handled drops the key.
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }

        private void IsTextAllowed(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"^[.][0-9-]{1,7}$|^[0-9-]*[.]{0,1}[0-9-]{0,7}$");
            // Same test, but minus signs count as digits anywhere and up to seven characters may
            // follow the point, so -12.5 passes.
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }

        /// <summary>
        /// Preview events tunnel, so this runs before the slider itself acts on the press.
        /// </summary>
        private void PullSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderPullMouseDown.Execute(null);
        }

        private void PullSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as TimeMasterViewModel).SliderPullMouseUp.Execute(null);
        }
    }
}
