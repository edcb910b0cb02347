/*
 * Modal setup dialog that App shows when hardwareID is 0 or 1. The constructor points the view
 * model at the matching option list, label and board image. Setting DialogResult to true closes
 * the dialog so that App continues to the main window.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Navigation;
using TimeMaster.ViewModel;

namespace TimeMaster.View
{
    /// <summary>
    /// Interaction logic for NavigationWindow.xaml
    /// </summary>
    public partial class NavigationWindow : Window
    {
        private NavigationWindowViewModel model = new NavigationWindowViewModel();

        public NavigationWindow()
        {
            InitializeComponent();
            this.DataContext = model;

            // Other hardware IDs leave the option list, label and image as the view model sets
            // them.
            if (App.hardwareID == 1)
            {
                model.OptionCollection = model.DeviceFamilyCollection;
                model.OptionName = "Family";
                model.BoardImage = Helpers.Constants.SiT6702BoardImage;
            }
            else if (App.hardwareID == 0)
            {
                model.OptionCollection = model.DeviceSignalingTypeCollection;
                model.OptionName = "Signaling Type";
                model.BoardImage = Helpers.Constants.SiT6701DemoBoardImage;
            }

            Focusable = true;
            // Options is an element named in the XAML; focusing it gives the dialog keyboard input
            // from the start.
            Options.Focus();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void IsNumberAllowed(object sender, TextCompositionEventArgs e)
        {
            // Checks the text as it would read after the keystroke replaces the selection: "12.5"
            // passes, while "1.2.3" or a seventh digit after the dot is refused.
            var regex = new Regex(@"^[.][0-9]{1,6}$|^[0-9]*[.]{0,1}[0-9]{0,6}$");
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Remove((sender as TextBox).SelectionStart, (sender as TextBox).SelectionLength).Insert((sender as TextBox).SelectionStart, e.Text));
        }
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // Enter advances a step while Next is enabled; only when Next is disabled and
                    // OK is enabled does it confirm and close the dialog.
                    if (model.NextIsEnabled)
                    {
                        model.NextButtonClick();
                    }
                    else if (model.OkIsEnabled)
                    {
                        model.OKButton();
                        DialogResult = true;

                    }
                        break;
            }
        }

    }
}
