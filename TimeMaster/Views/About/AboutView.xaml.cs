using System.Windows;
using System.Windows.Controls;

namespace TimeMaster.Views.About
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : UserControl
    {
        /// <summary>
        /// Bound to AboutViewModel.OK; when it turns true, the window that holds the view closes.
        /// </summary>
        public static readonly DependencyProperty OKProperty =
            DependencyProperty.Register("OK", typeof(bool), typeof(AboutView), new PropertyMetadata(false, OnOKChanged));

        public AboutView()
        {
            InitializeComponent();
        }

        public bool OK
        {
            get { return (bool)GetValue(OKProperty); }
            set { SetValue(OKProperty, value); }
        }

        private static void OnOKChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = Window.GetWindow(d);
            if ((bool)e.NewValue && window != null)
            {
                window.Close();
            }
        }
    }
}
