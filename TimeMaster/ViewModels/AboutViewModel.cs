using System.Windows.Input;
using TimeMaster.Helpers;
using TimeMaster.ViewModel;

namespace TimeMaster.ViewModels
{
    /// <summary>
    /// The About dialog: the program's version and the board's serial number and firmware
    /// version. OK turns true when the dialog's OK button is pressed.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        private bool _ok;

        public AboutViewModel(TimeMasterHelper timeMasterHelper)
        {
            SerialNumber = TimeMasterHelper.GetSerialNumber();
            FirmwareVersion = TimeMasterHelper.GetVersion();
        }

        public bool OK
        {
            get { return _ok; }
            set
            {
                _ok = value;
                OnPropertyChanged("OK");
            }
        }

        public string Version
        {
            get { return TimeMasterViewModel.CurrentAppVersion; }
        }

        public string SerialNumber { get; private set; }

        public string FirmwareVersion { get; private set; }

        public ICommand OkCommand
        {
            get { return new CommandHandler(() => OK = true, true); }
        }
    }
}
