/*
 * Hosts the main screen and makes the given view model its DataContext, so the XAML bindings
 * resolve against TimeMasterViewModel.
 */
using System.Windows.Controls;
using TimeMaster.ViewModel;

namespace TimeMaster.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView(TimeMasterViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
