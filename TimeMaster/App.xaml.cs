/*
 * Starts the application by probing the USB device and reading a hardware ID from its register
 * data. For IDs 0 and 1 it first runs a modal NavigationWindow and only then builds the main
 * window. InitializeMainWindow maps the load model's SwitchView to a view name, wraps a new
 * MainView in a CustWindow, shows it, and then initializes the view model. The static hardwareID
 * is set here and read by NavigationWindow, so it must be assigned before that dialog is
 * constructed.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomControls;
using HidLibrary;
using TimeMaster.Enums;
using TimeMaster.Helpers;
using TimeMaster.Model;
using TimeMaster.View;
using TimeMaster.ViewModel;

namespace TimeMaster
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]

        private static extern bool AllocConsole();

        public TimeMasterViewModel TimeMasterViewModel { get; set; }
        
        /// <summary>
        /// Used only for startup work, the device check and the SwitchView choice; the main view
        /// gets a separate instance.
        /// </summary>
        public TimeMasterViewModel Loadmodel = new TimeMasterViewModel();
        public string ViewLoadout = string.Empty;

        /// <summary>
        /// Static so NavigationWindow can read it without a reference to the App instance.
        /// </summary>
        public static ushort hardwareID;

        private HidDeviceWithRegs DeviceWithRegs;

        protected override void OnStartup(StartupEventArgs e)
        {
            bool exists = Directory.Exists(LogWriter.GetTempPath());
            if (!exists)
                Directory.CreateDirectory(LogWriter.GetTempPath());
            // File.Create truncates an existing log or makes a new one, so each start begins with
            // an empty log; Close releases the handle the call opens.
            File.Create(LogWriter.GetTempPath() + "My Log File.txt").Close();
            
            DeviceWithRegs = Loadmodel.CheckDeviceID();
            // Without a device or its registers no hardware ID can be read, so the main window
            // opens directly.
            if (DeviceWithRegs.regs == null || DeviceWithRegs.device == null)
            {
                base.OnStartup(e);
                InitializeMainWindow();
                return;
            }
            // Data[3] is the high byte and Data[4] the low byte: 0x00 and 0x01 give 1, while 0x01
            // and 0x02 give 258.
            hardwareID = (ushort)((DeviceWithRegs.regs.Data[3] << 8) | DeviceWithRegs.regs.Data[4]);
            
            if (hardwareID == 1 || hardwareID == 0)
            {
                // Under the default OnLastWindowClose mode, closing the dialog while it is the
                // only window would end the application, so shutdown is made explicit until the
                // main window exists.
                System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                var navigationWindow = new NavigationWindow { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = navigationWindow.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    // Restored after the dialog so that closing the main window ends the
                    // application.
                    System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
                    Current.MainWindow = MainWindow;
                    base.OnStartup(e);
                    InitializeMainWindow();
                    return;
                }
                else
                {
                    // Any result other than true, including closing the dialog without OK, ends
                    // the application with exit code -1.
                    System.Windows.Application.Current.Shutdown(-1);
                    return;
                }
            }
            else if ((DeviceWithRegs.regs.Data[3] | DeviceWithRegs.regs.Data[4]) == 0)
            {
                base.OnStartup(e);
                InitializeMainWindow();
                return;
            }
            else 
            {
                base.OnStartup(e);
                InitializeMainWindow();
            }
        }

        /// <summary>
        /// Closes the application.
        /// </summary>
        public void CloseApp()
        {
            //Kill the current process to make sure the thread for the USB communication
            //actually gets killed as well.
            Process.GetCurrentProcess().Kill();
      
            this.MainWindow.Close();          
        }

        /// <summary>
        /// Set the MainWindow's window state on the dispatcher
        /// </summary>
        /// <param name="state"></param>
        public void SetMainWindowState(WindowState state)
        {
            // BeginInvoke queues the change on the UI thread and returns at once, so callers on
            // other threads can use this, but the state is not yet applied when it returns.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                MainWindow.WindowState = state;
            }));
        }

        /// <summary>
        /// Gets the main view if the MainWindow has loaded.
        /// </summary>
        public MainView MainView
        {
            get
            {
                // Throws a NullReferenceException if MainWindow is null or not a CustWindow, as
                // before InitializeMainWindow has set it.
                return (MainWindow as CustWindow).ContentCustom as MainView;
            }
        }

        /// <summary>
        ///  Sets up and shows the window that is to set as the 
        ///  current Application.MainWindow
        /// </summary>
        public void InitializeMainWindow()
        {
            Loadmodel.InitializeStartUp();
            // Any SwitchView value other than the three known names, including null, falls back to
            // EmptyView.
            if (Loadmodel.SwitchView == "View1")
            {
                ViewLoadout = "View1";
            }
            else if (Loadmodel.SwitchView == "View2")
            {
                ViewLoadout = "View2";
            }
            else if (Loadmodel.SwitchView == "View3")
            {
                ViewLoadout = "View3";
            }
            else 
            {
                ViewLoadout = "EmptyView";
            }

            string title = "TimeMaster " + TimeMasterViewModel.CurrentAppVersion;
            // The assignment stores the new view model in the property and passes the same
            // instance to MainView.
            MainView mainView = new MainView(TimeMasterViewModel = new TimeMasterViewModel(ViewLoadout));
         
            
            
            TextBlock text = new TextBlock();
            text.Text = "";
            text.Foreground = Brushes.White;
            text.Margin = new Thickness(0, 0, 0, 0);

            Header headerToRight = new Header
                                   {
                                       Title = title,
                                       HeaderImageSrc =Constants.Logo
                                       
                                       };
            Footer footerCustom = new Footer
                                  {
                                      FooterTextBlock = text,
                                      
                                      FooterImageSrc = Constants.BottomScr
                                  };

                           
            //Create a CustWindow and set our content to everything we want.
            MainWindow = new CustWindow(leftHeader: headerToRight,
                                          leftFooter: footerCustom,
                                          content: mainView)
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.Manual,
                Top = 30,
                Left = 150,
                MaxHeight = 710,
                MaxWidth = 1260
            };
            MainWindow.Show();
            Thread.Sleep(1000);

            TimeMasterViewModel.Initialize();
        }
    }
}
