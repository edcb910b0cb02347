/*
 * Drives a step-by-step WPF picker that builds one device configuration, one choice per step:
 * family, signaling type, supply voltage, interface, I2C address type, I2C address, OE control and
 * output frequency. OptionName holds the current step, and OptionCollection holds the choices the
 * view shows for it. NextButtonClick and BackButtonClick switch on that step name: Next saves the
 * current choice into a public static key field and moves forward, and Back moves to the earlier
 * step and selects the key saved for it. After most steps DeviceConfigurationChanged maps the
 * saved keys to integer codes through ConstantsDictionary. App.hardwareID changes the path: on
 * hardware 0 the steps end at Supply Voltage, and on hardware 1 they go through to OE Control or
 * Output frequency.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TimeMaster.Enums;
using TimeMaster.Helpers;
using TimeMaster.PartNumbers;

namespace TimeMaster.ViewModel
{
    /// <summary>
    /// View model behind the picker; every bound property raises OnPropertyChanged with its own
    /// name, so any rename must also change the string passed there.
    /// </summary>
    public class NavigationWindowViewModel : ViewModelBase
    {
		#region Default values
        /// <summary>
        /// The selection summary starts hidden and is shown only once the OE Control step is
        /// passed.
        /// </summary>
        private Visibility _isVisibleOptionsList = Visibility.Collapsed;
        /// <summary>
        /// Not initialised, so it takes the default Visibility value, Visible, as does the combo
        /// box field below; the option label and list start visible.
        /// </summary>
        private Visibility _isVisibleOptionName;
        private Visibility _isVisibleComboBox;
        private Visibility _isVisibleTextBox = Visibility.Collapsed;
        private bool _nextIsEnabled = true;
        private bool _backIsEnabled = false;
        private bool _okIsEnabled = false;
        private bool _enableFreqBox = true;
        /// <summary>
        /// Starts false, but the constructor sets it to true before any command getter can run, so
        /// every command is built as executable.
        /// </summary>
        private bool _canExecute = false;
		#endregion
        #region Dictionary Values
        /// <summary>
        /// The static selections are shared by all instances and stay set between runs of the
        /// picker in one process; the integer Value fields take their codes from
        /// DeviceConfigurationChanged.
        /// </summary>
        public static int DeviceInterface_SelectedValue;
        public static int DeviceType_SelectedValue;
        public static int DeviceAddress_SelectedValue;
        public static int DeviceControl_SelectedValue;
        public static int DeviceVoltageControl_SelectedValue;
        /// <summary>
        /// Holds whatever text the frequency setters last received, and OKButton may replace it
        /// with OptionSelected; it is a string, not a parsed number.
        /// </summary>
        public static string DeviceFrequency_SelectedValue;
        public static string DeviceFamily_SelectedKey;
        public static string DeviceSignalingType_SelectedKey;
        public static string DeviceVoltageControl_SelectedKey;
        public static string DeviceInterface_SelectedKey;
        public static string DeviceType_SelectedKey;
        public static string DeviceAddress_SelectedKey;
        public static string DeviceControl_SelectedKey;
        /// <summary>
        /// Key-to-code maps read by DeviceConfigurationChanged; each map is looked up by the exact
        /// text shown in the lists below.
        /// </summary>
        ConstantsDictionary dictionary = new ConstantsDictionary();
        #endregion
        #region Collections
        /// <summary>
        /// Backing lists for the per-step choices; most getters below clear and refill the same
        /// instance, so a list keeps its identity once assigned to OptionCollection.
        /// </summary>
        public ObservableCollection<string> _deviceFamilyList = new ObservableCollection<string>();
        public ObservableCollection<string> _deviceSignalingTypeList = new ObservableCollection<string>();
        public ObservableCollection<string> _deviceVoltageControlList = new ObservableCollection<string>();
        public ObservableCollection<string> _deviceInterfaceList = new ObservableCollection<string>();
        ObservableCollection<string> _deviceTypeList = new ObservableCollection<string>();
        ObservableCollection<string> _deviceAddressList = new ObservableCollection<string>();
        ObservableCollection<string> _deviceControlList = new ObservableCollection<string>();
        ObservableCollection<string> _deviceFrequencyList = new ObservableCollection<string>();
        #endregion
        #region Commands
        /// <summary>
        /// Each get builds a new CommandHandler over a lambda, and the last one built is kept in
        /// _clickCommand; the command the view bound is the one that runs.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // _canExecute is read when the handler is built, not when it is invoked.
                return _clickCommand = new CommandHandler(() => OKButton(), _canExecute);
            }
        }
        public ICommand NextCommand
        {
            get
            {
                return _clickCommand = new CommandHandler(() => NextButtonClick(), _canExecute);
            }
        }
        public ICommand BackCommand
        {
            get
            {
                return _clickCommand = new CommandHandler(() => BackButtonClick(), _canExecute);
            }
        }
        #endregion
        #region Public Properties
        ICommand _clickCommand;
        public string _priteDexUri = Constants.PriteDexWebSiteUri;
        /// <summary>
        /// Bindable address that starts from the value in Constants; only the setter raises a
        /// change.
        /// </summary>
        public string PriteDexUri
        {
            get
            {
                return _priteDexUri;
            }
            set
            {
                _priteDexUri = value;
                OnPropertyChanged("PriteDexUri");
            }
        }
        /// <summary>
        /// Makes the three commands executable; the field initialisers have already run by the time
        /// this body runs.
        /// </summary>
        public NavigationWindowViewModel()
        {
            _canExecute = true;
        }
        #region Collections
        /// <summary>
        /// Unlike the other getters, this one makes a new collection on each read, so an earlier
        /// OptionCollection that pointed at the old family list is not changed by a later read.
        /// </summary>
        public ObservableCollection<string> DeviceFamilyCollection
        {
            get
            {
                // Seven family names; their exact text is what the switch statements here compare
                // against.
                _deviceFamilyList = new ObservableCollection<string>();
                _deviceFamilyList.Add("SiT3521");
                _deviceFamilyList.Add("SiT3522");
                _deviceFamilyList.Add("SiT5155");
                _deviceFamilyList.Add("SiT5156");
                _deviceFamilyList.Add("SiT5157");
                _deviceFamilyList.Add("SiT5356");
                _deviceFamilyList.Add("SiT5357");
                return _deviceFamilyList;
            }
        }
        /// <summary>
        /// Content depends on both the hardware ID and the family saved by the Family step, so the
        /// Family key must be set before this is read.
        /// </summary>
        public ObservableCollection<string> DeviceSignalingTypeCollection
        {
            get
            {
                // On hardware 1 the family picks the list: SiT3521 or SiT3522 give three signaling
                // types, SiT5155, SiT5156 or SiT5356 give two, and SiT5157 or SiT5357 give only
                // LVCMOS.
                if (App.hardwareID == 1)
                {
                    switch (DeviceFamily_SelectedKey)
                    {
                        case "SiT3521":
                        case "SiT3522":
                            _deviceSignalingTypeList.Clear();
                            _deviceSignalingTypeList.Add("LVPECL");
                            _deviceSignalingTypeList.Add("LVDS");
                            _deviceSignalingTypeList.Add("HCSL");
                            break;
                        case "SiT5155":
                        case "SiT5156":
                        case "SiT5356":
                            _deviceSignalingTypeList.Clear();
                            _deviceSignalingTypeList.Add("LVCMOS");
                            _deviceSignalingTypeList.Add("Clipped Sine");
                            break;
                        case "SiT5157":
                        case "SiT5357":
                            _deviceSignalingTypeList.Clear();
                            _deviceSignalingTypeList.Add("LVCMOS");
                            break;
                        // An unknown or null family leaves the list as it was, with whatever the
                        // last read put in it.
                        default:
                            break;
                    }
                }
                // On hardware 0 the family does not matter and the three differential types are
                // always offered; any other hardware ID leaves the list unchanged.
                if (App.hardwareID == 0)
                {
                    _deviceSignalingTypeList.Clear();
                    _deviceSignalingTypeList.Add("LVPECL");
                    _deviceSignalingTypeList.Add("LVDS");
                    _deviceSignalingTypeList.Add("HCSL");
                }
                return _deviceSignalingTypeList;
            }
        }
        /// <summary>
        /// Four fixed voltage labels; these must match the keys of VoltageOptionsKeyValue for
        /// DeviceConfigurationChanged to find a code.
        /// </summary>
        public ObservableCollection<string> DeviceVoltageControlCollection
        {
            get
            {
                // Clearing first keeps repeated reads from adding the items twice.
                _deviceVoltageControlList.Clear();
                _deviceVoltageControlList.Add("3.3V");
                _deviceVoltageControlList.Add("3.0V");
                _deviceVoltageControlList.Add("2.8V");
                _deviceVoltageControlList.Add("2.5V");
                return _deviceVoltageControlList;
            }

        }
        public ObservableCollection<string> DeviceInterfaceCollection
        {
            get
            {
                _deviceInterfaceList.Clear();
                _deviceInterfaceList.Add("I2C");
                _deviceInterfaceList.Add("SPI");
                return _deviceInterfaceList;
            } 
        }
        public ObservableCollection<string> DeviceTypeCollection
        {
            get
            {
                _deviceTypeList.Clear();
                _deviceTypeList.Add("Factory");
                _deviceTypeList.Add("Pin");
                return _deviceTypeList;
            }
        }
        /// <summary>
        /// Has no fixed content; AddressTypeChanged fills it from the address type and family, so
        /// that call must come before this list is shown.
        /// </summary>
        public ObservableCollection<string> DeviceAddressCollection
        {
            get
            {
                return _deviceAddressList;
            }
        }
        public ObservableCollection<string> DeviceControlCollection
        {
            get
            {
                _deviceControlList.Clear();
                _deviceControlList.Add("Pin");
                _deviceControlList.Add("Software");
                return _deviceControlList;
            }
        }
        /// <summary>
        /// Starts empty and is filled in NextButtonClick from SiT5155.ListOfFrequency; the Back
        /// step from Output frequency clears it through OptionCollection, so a later visit does not
        /// add the items twice.
        /// </summary>
        public ObservableCollection<string> DeviceFrequencyCollection
        {
            get
            {
                return _deviceFrequencyList;
            }
        }
        #endregion

        public string _boardImage;
        public string BoardImage
        {
            get
            {
                return _boardImage;
            }
            set
            {
                _boardImage = value;
                OnPropertyChanged("BoardImage");
            }
        }

        /// <summary>
        /// Hides or shows the label with the step name; set to Collapsed when the SiT352x path
        /// finishes at OE Control, and back to Visible by Back.
        /// </summary>
        public Visibility OptionNameVisibility
        {
            get
            {
                return _isVisibleOptionName;
            }
            set
            {
                _isVisibleOptionName = value;
                OnPropertyChanged("OptionNameVisibility");
            }
        }
        public Visibility IsVisibleOptionsList
        {
            get
            {
                return _isVisibleOptionsList;
            }
            set
            {
                _isVisibleOptionsList = value;
                OnPropertyChanged("IsVisibleOptionsList");
            }
        }

        /// <summary>
        /// Hides or shows the combo box of choices; the backing field is still named for the combo
        /// box.
        /// </summary>
        public Visibility OptionsVisibility
        {
            get
            {
                return _isVisibleComboBox;
            }
            set
            {
                _isVisibleComboBox = value;
                OnPropertyChanged("OptionsVisibility");
            }
        }
        /// <summary>
        /// Shown only for the typed frequency step, that is for families other than SiT5155 and the
        /// SiT352x pair.
        /// </summary>
        public Visibility InputTextBoxFreq
        {
            get
            {
                return _isVisibleTextBox;
            }
            set
            {
                _isVisibleTextBox = value;
                OnPropertyChanged("InputTextBoxFreq");
            }
        }
        /// <summary>
        /// Starts white and is set to LightGreen or LightCoral by FrequencyChanged to mark a typed
        /// frequency as inside or outside the family's range.
        /// </summary>
        private SolidColorBrush _background = new SolidColorBrush(Colors.White);
        public SolidColorBrush TextBoxBackground
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
                OnPropertyChanged("TextBoxBackground");
            }
        }
        /// <summary>
        /// Bindable flag that starts true; no code shown in this class changes it.
        /// </summary>
        public bool FreqBoxEnabled
        {
            get
            {
                return _enableFreqBox;
            }
            set
            {
                _enableFreqBox = value;
                OnPropertyChanged("FreqBoxEnabled");
            }
        }
        public bool NextIsEnabled
        {
            get
            {
                return _nextIsEnabled;
            }
            set
            {
                _nextIsEnabled = value;
                OnPropertyChanged("NextIsEnabled");
            }
        }
        public bool BackIsEnabled
        {
            get { return _backIsEnabled; }
            set { 
                _backIsEnabled = value;
                OnPropertyChanged("BackIsEnabled");
            }
        }
        public bool OkIsEnabled
        {
            get { return _okIsEnabled;}
            set
            {
                _okIsEnabled = value;
                OnPropertyChanged("OkIsEnabled");
            }
        }
        #region List of selected options
        public ObservableCollection<string> _optionList = new ObservableCollection<string>();
        /// <summary>
        /// The list the combo box shows; NextButtonClick and BackButtonClick point it at one of the
        /// per-step collections, so clearing it also clears that step's backing list.
        /// </summary>
        public ObservableCollection<string> OptionCollection
        {
            get
            {
                return _optionList;
            }
            set
            {
                _optionList = value;
                OnPropertyChanged("OptionCollection");
            }
        }
        public string _listWithSelectedOptionsNames;
        /// <summary>
        /// Newline-separated labels for the summary, with one line per step that applies to the
        /// chosen interface.
        /// </summary>
        public string ListWithSelectedOptionsNames
        {
            get
            {
                return _listWithSelectedOptionsNames;
            }
            set
            {
                _listWithSelectedOptionsNames = value;
                OnPropertyChanged("ListWithSelectedOptionsNames");
            }
        }
        public string _listWithSelectedOptionsValues;
        /// <summary>
        /// Newline-separated saved keys, lined up with the labels in ListWithSelectedOptionsNames.
        /// </summary>
        public string ListWithSelectedOptionsValues
        {
            get
            {
                return _listWithSelectedOptionsValues;
            }
            set
            {
                _listWithSelectedOptionsValues = value;
                OnPropertyChanged("ListWithSelectedOptionsValues");
            }
        }
        public string _optionName;
        public string OptionName
        {
            get
            {
                return _optionName;
            }
            set
            {
                _optionName = value;
                OnPropertyChanged("OptionName");
            }
        }
        public string _optionSelected;
        /// <summary>
        /// The current choice in the combo box; its setter also decides whether Next is allowed.
        /// </summary>
        public string OptionSelected
        {
            get
            {
                return _optionSelected; 
            }
            set 
            {
                _optionSelected = value;
                // A null choice, for example after the list is swapped, keeps Next off until the
                // user picks an item.
                if (_optionSelected == null)
                {
                    NextIsEnabled = false;
                }
                else if ((App.hardwareID == 0) && (OptionName == "Supply Voltage"))
                {
                    // On hardware 0 Supply Voltage is the last step, so Next stays off and OK ends
                    // the picker; OptionName must already hold the new step when this runs, which
                    // is why Back sets OptionName before OptionSelected.
                    NextIsEnabled = false;
                }
                else
                {
                    NextIsEnabled = true;
                }
                OnPropertyChanged("OptionSelected");
            }
        }
        #endregion
        #endregion
        #region NextButtonClick
        /// <summary>
        /// Moves one step forward: saves _optionSelected under the key of the current step, updates
        /// the integer codes where the step needs them, then sets the next OptionName and
        /// OptionCollection.
        /// </summary>
        public void NextButtonClick()
        {
            // Every step after Family has a step to go back to.
            BackIsEnabled = true;
            // Switches on the field, not the property; an OptionName that matches no case does
            // nothing except enable Back.
            switch (_optionName)
            {
                case "Family":
                    // The family must be saved before DeviceSignalingTypeCollection is read,
                    // because that getter switches on it.
                    DeviceFamily_SelectedKey = _optionSelected;
                    OptionName = "Signaling Type";
                    OptionCollection = DeviceSignalingTypeCollection;
                    break;
                case "Signaling Type":
                    DeviceSignalingType_SelectedKey = _optionSelected;
                    OptionName = "Supply Voltage";
                    OptionCollection = DeviceVoltageControlCollection;
                    // Hardware 0 has no steps after Supply Voltage, so OK takes over from Next
                    // here; OKButton later saves the voltage by calling this method again.
                    if (App.hardwareID == 0)
                    {
                        NextIsEnabled = false;
                        OkIsEnabled = true;
                    }
                    break;
                case "Supply Voltage":
                    DeviceVoltageControl_SelectedKey = _optionSelected;
                    // Codes are resolved as soon as a step is saved; this first call is the one
                    // that fills in the voltage code.
                    DeviceConfigurationChanged();
                    OptionName = "Interface";
                    OptionCollection = DeviceInterfaceCollection;
                    break;
                case "Interface":
                    DeviceInterface_SelectedKey = _optionSelected;
                    DeviceConfigurationChanged();
                    // Interface decides the path: I2C goes through address type and address, and
                    // SPI goes straight to OE Control.
                    if (DeviceInterface_SelectedKey == "I2C")
                    {
                        OptionName = "I2C Address Type";
                        OptionCollection = DeviceTypeCollection;
                    }
                    else if (DeviceInterface_SelectedKey == "SPI")
                    {
                        // Empty keys for SPI keep the summary's value lines lined up; the Replace
                        // below then drops the blank lines they leave.
                        DeviceType_SelectedKey = "";
                        DeviceAddress_SelectedKey = "";
                        OptionName = "OE Control";
                        OptionCollection = DeviceControlCollection;
                    }
                    break;
                case "I2C Address Type":
                    DeviceType_SelectedKey = _optionSelected;
                    DeviceConfigurationChanged();
                    // Fills DeviceAddressCollection for the chosen address type before the next
                    // line shows it.
                    AddressTypeChanged();
                    OptionName = "I2C Address";
                    OptionCollection = DeviceAddressCollection;
                    break;
                case "I2C Address":
                    DeviceAddress_SelectedKey = _optionSelected;
                    DeviceConfigurationChanged();
                    OptionName = "OE Control";
                    OptionCollection = DeviceControlCollection;
                    break;
                case "OE Control":
                    // OE Control is where the summary is built, so the summary is shown on both
                    // the SiT352x and the other paths.
                    IsVisibleOptionsList = Visibility.Visible;
                    // SiT3521 and SiT3522 have no frequency step: OK is enabled, the choice
                    // controls are hidden and OptionName stays at OE Control.
                    if ((DeviceFamily_SelectedKey == "SiT3521") || (DeviceFamily_SelectedKey == "SiT3522"))
                    {
                        OkIsEnabled = true;
                        NextIsEnabled = false;
                        OptionsVisibility = Visibility.Collapsed;
                        OptionNameVisibility = Visibility.Collapsed;
                        InputTextBoxFreq = Visibility.Collapsed;
                        // The key is saved only now, after the controls are hidden, so
                        // DeviceConfigurationChanged sees the final OE choice.
                        DeviceControl_SelectedKey = _optionSelected;
                        DeviceConfigurationChanged();
                    }
                    else
                    {
                        NextIsEnabled = false;
                        DeviceControl_SelectedKey = _optionSelected;
                        DeviceConfigurationChanged();
                        OptionName = "Output frequency";
                        // SiT5155 picks from a fixed list in the combo box, so OK is enabled at
                        // once; the other families type a value that FrequencyChanged checks
                        // before OK comes on.
                        if (DeviceFamily_SelectedKey == "SiT5155")
                        {
                            OkIsEnabled = true;
                            InputTextBoxFreq = Visibility.Collapsed;
                            OptionCollection = DeviceFrequencyCollection;
                            // Adds to OptionCollection, which is now _deviceFrequencyList itself,
                            // so the items end up in the backing list.
                            foreach (var item in SiT5155.ListOfFrequency)
                            {
                                OptionCollection.Add(item);
                            }
                        }
                        else
                        {
                            // Swaps the combo box for the frequency text box; Next was already
                            // turned off above.
                            OptionsVisibility = Visibility.Collapsed;
                            InputTextBoxFreq = Visibility.Visible;
                        }
                    }
                    // The label lines depend only on the interface; an interface that is neither
                    // I2C nor SPI leaves the previous labels.
                    if (DeviceInterface_SelectedKey == "I2C")
                    {
                        ListWithSelectedOptionsNames = "Family:" + Environment.NewLine +
                            "Signaling Type:" + Environment.NewLine +
                            "Supply Voltage:" + Environment.NewLine + "Interface:" + Environment.NewLine +
                            "I2C Address Type:" + Environment.NewLine + "I2C Address:" + Environment.NewLine +
                            "OE Control:";
                    }
                    else if (DeviceInterface_SelectedKey == "SPI")
                    {
                        ListWithSelectedOptionsNames = "Family:" + Environment.NewLine +
                            "Signaling Type:" + Environment.NewLine +
                            "Supply Voltage:" + Environment.NewLine + "Interface:" + Environment.NewLine +
                            "OE Control:";
                    }
                    // Always joins all seven keys; for SPI the type and address keys are empty, so
                    // the text has blank lines.
                    ListWithSelectedOptionsValues = DeviceFamily_SelectedKey + Environment.NewLine +
                            DeviceSignalingType_SelectedKey + Environment.NewLine +
                            DeviceVoltageControl_SelectedKey + Environment.NewLine +
                            DeviceInterface_SelectedKey + Environment.NewLine +
                            DeviceType_SelectedKey + Environment.NewLine +
                            DeviceAddress_SelectedKey + Environment.NewLine +
                            DeviceControl_SelectedKey;
                    // Example for SPI: "SPI\r\n" + "" + "\r\n" + "" + "\r\n" + "Pin" gives
                    // "SPI\r\n\r\n\r\nPin"; Replace removes the first four characters of the run
                    // and leaves "SPI\r\nPin", so five values match the five labels. This relies
                    // on Environment.NewLine being "\r\n".
                    ListWithSelectedOptionsValues = ListWithSelectedOptionsValues.Replace("\r\n\r\n", "");
                    break;
            }
        }
        #endregion

        #region BackButtonClick
        /// <summary>
        /// Moves one step back: shows the choice controls again, points OptionCollection at the
        /// earlier step's list and selects the key saved for it.
        /// </summary>
        public void BackButtonClick()
        {
            // Any finished state is undone: OK off and the summary text emptied.
            OkIsEnabled = false;
            ListWithSelectedOptionsNames = string.Empty;
            ListWithSelectedOptionsValues = string.Empty;
            OptionNameVisibility = Visibility.Visible;
            OptionsVisibility = Visibility.Visible;
            InputTextBoxFreq = Visibility.Collapsed;
            // Switches on the step being left; Family has no case, so Back there only resets the
            // controls above.
            switch (_optionName)
            {
                case "Signaling Type":
                    BackIsEnabled = false;
                    OptionName = "Family";
                    // Clears the list of the step being left through OptionCollection; the getter
                    // on the next line then builds or refills the list for the earlier step.
                    OptionCollection.Clear();
                    OptionCollection = DeviceFamilyCollection;
                    // Selecting the saved key lets the user press Next again without choosing
                    // anew; the setter re-enables Next for that key.
                    OptionSelected = DeviceFamily_SelectedKey;
                    break;
                case "Supply Voltage":
                    // On hardware 0 Back is turned off at Signaling Type, so that is the farthest
                    // point Back reaches on that hardware, and Next and OK are reset to their
                    // states for that step.
                    if (App.hardwareID == 0)
                    {
                        BackIsEnabled = false;
                        NextIsEnabled = true;
                        OkIsEnabled = false;
                    }
                    else if (App.hardwareID == 1)
                    {
                        BackIsEnabled = true;
                    }
                    OptionName = "Signaling Type";
                    OptionCollection.Clear();
                    OptionCollection = DeviceSignalingTypeCollection;
                    OptionSelected = DeviceSignalingType_SelectedKey;
                    break;
                case "Interface":
                    BackIsEnabled = true;
                    OptionName = "Supply Voltage";
                    OptionCollection.Clear();
                    OptionCollection = DeviceVoltageControlCollection;
                    OptionSelected = DeviceVoltageControl_SelectedKey;
                    break;
                case "I2C Address Type":
                    OptionName = "Interface";
                    OptionCollection.Clear();
                    OptionCollection = DeviceInterfaceCollection;
                    OptionSelected = DeviceInterface_SelectedKey;
                    break;
                case "I2C Address":
                    OptionName = "I2C Address Type";
                    OptionCollection.Clear();
                    // The Clear above emptied the address list, since that was the shown list;
                    // this refills it so the next visit to I2C Address has its choices again.
                    AddressTypeChanged();
                    OptionCollection = DeviceTypeCollection;
                    OptionSelected = DeviceType_SelectedKey;
                    break;
                case "OE Control":
                    // The step before OE Control depends on the interface: I2C Address for I2C,
                    // and Interface for SPI or any other value.
                    if (DeviceInterface_SelectedKey == "I2C")
                    {
                        OptionName = "I2C Address";
                        OptionCollection.Clear();
                        // The Clear above emptied the control list, not the address list; this
                        // recomputes the address choices in case the type or family differ from
                        // when the list was built.
                        AddressTypeChanged();
                        OptionCollection = DeviceAddressCollection;
                        OptionSelected = DeviceAddress_SelectedKey;
                    }
                    else
                    {
                        OptionName = "Interface";
                        OptionCollection.Clear();
                        OptionCollection = DeviceInterfaceCollection;
                        OptionSelected = DeviceInterface_SelectedKey;
                    }
                    break;
                // Reached only from families with a frequency step; the Clear above empties the
                // frequency list, so the next visit fills it once.
                case "Output frequency":
                    OptionName = "OE Control";
                    OptionCollection.Clear();
                    OptionCollection = DeviceControlCollection;
                    OptionSelected = DeviceControl_SelectedKey;
                    break;
            }
        }
        #endregion

        #region Frequency Property
        public string _frequencySelected = null;
        /// <summary>
        /// Setter for the frequency combo box; it shares _frequencySelected with the text property,
        /// so either getter returns the last value set through either one.
        /// </summary>
        public string DeviceFrequencyComboSelected
        {
            get
            {
                return _frequencySelected;
            }
            set
            {
                _frequencySelected = value;
                // Copies the value to the static field that FrequencyChanged and OKButton read.
                DeviceFrequency_SelectedValue = value;
                OnPropertyChanged("DeviceFrequencyComboSelected");
            }
        }
        /// <summary>
        /// Setter for the typed frequency; unlike the combo setter it checks the value right away.
        /// </summary>
        public string DeviceFrequencyTextSelected
        {
            get
            {
                return _frequencySelected;
            }
            set
            {
                _frequencySelected = value;
                DeviceFrequency_SelectedValue = value;
                // Must run after the static field is set, because FrequencyChanged reads
                // DeviceFrequency_SelectedValue and not the argument.
                FrequencyChanged();
                OnPropertyChanged("DeviceFrequencyTextSelected");
            }
        }
        #endregion

        /// <summary>
        /// Resolves each saved key to its integer code. Each call goes through every category
        /// again, so codes change as soon as their keys do. A key that is not in its map leaves the
        /// code it had before.
        /// </summary>
        public void DeviceConfigurationChanged()
        {
            // Only the two known interface names are looked up; any other key, null included,
            // leaves DeviceInterface_SelectedValue as it was.
            if ((DeviceInterface_SelectedKey == "SPI") || (DeviceInterface_SelectedKey == "I2C"))
            {
                foreach (var item in dictionary.InterfaceKeyValue.Keys)
                {
                    if (item == DeviceInterface_SelectedKey)
                    {
                        // The foreach only finds the matching key; FirstOrDefault then fetches the
                        // pair again, and the key written back equals the one already stored.
                        DeviceInterface_SelectedValue = dictionary.InterfaceKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceInterface_SelectedKey = dictionary.InterfaceKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
            // The voltage code is resolved again on every call, so a voltage chosen anew after Back,
            // or in a later wizard run, replaces the earlier code.
            if (DeviceVoltageControl_SelectedKey != null)
            {
                foreach (var item in dictionary.VoltageOptionsKeyValue.Keys)
                {
                    if (item == DeviceVoltageControl_SelectedKey)
                    {
                        DeviceVoltageControl_SelectedValue = dictionary.VoltageOptionsKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceVoltageControl_SelectedKey = dictionary.VoltageOptionsKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
            // An empty or null type, as on the SPI path, skips this lookup and also both address
            // lookups below, so the type and address codes keep their earlier values.
            if ((DeviceType_SelectedKey == "Factory") || (DeviceType_SelectedKey == "Pin"))
            {
                foreach (var item in dictionary.I2CAddressTypeKeyValue.Keys)
                {
                    if (item == DeviceType_SelectedKey)
                    {
                        DeviceType_SelectedValue = dictionary.I2CAddressTypeKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceType_SelectedKey = dictionary.I2CAddressTypeKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
            // OE control keys are "Pin" or "Software", the same text DeviceControlCollection
            // offers.
            if ((DeviceControl_SelectedKey == "Pin") || (DeviceControl_SelectedKey == "Software"))
            {
                foreach (var item in dictionary.OutputControlKeyValue.Keys)
                {
                    if (item == DeviceControl_SelectedKey)
                    {
                        DeviceControl_SelectedValue = dictionary.OutputControlKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceControl_SelectedKey = dictionary.OutputControlKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
            // The address code depends on the type: Factory addresses come from I2CFactoryKeyValue
            // and Pin addresses from I2CPinKeyValue, so the same text such as "0x62" can map to
            // different codes.
            if ((DeviceType_SelectedKey == "Factory") && (DeviceAddress_SelectedKey != null))
            {
                foreach (var item in dictionary.I2CFactoryKeyValue.Keys)
                {
                    if (item == DeviceAddress_SelectedKey)
                    {
                        DeviceAddress_SelectedValue = dictionary.I2CFactoryKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceAddress_SelectedKey = dictionary.I2CFactoryKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
            else if ((DeviceType_SelectedKey == "Pin") && (DeviceAddress_SelectedKey != null))
            {
                foreach (var item in dictionary.I2CPinKeyValue.Keys)
                {
                    if (item == DeviceAddress_SelectedKey)
                    {
                        DeviceAddress_SelectedValue = dictionary.I2CPinKeyValue.FirstOrDefault(kvp => kvp.Key == item).Value;
                        DeviceAddress_SelectedKey = dictionary.I2CPinKeyValue.FirstOrDefault(kvp => kvp.Key == item).Key;
                    }
                }
            }
        }
        /// <summary>
        /// Fills DeviceAddressCollection from the saved address type and family; callers must save
        /// DeviceType_SelectedKey first.
        /// </summary>
        public void AddressTypeChanged()
        {
            // Factory type offers sixteen addresses, from "0x60" through "0x6F", whatever the
            // family.
            if (DeviceType_SelectedKey == "Factory")
            {
                DeviceAddressCollection.Clear();
                DeviceAddressCollection.Add("0x60");
                DeviceAddressCollection.Add("0x61");
                DeviceAddressCollection.Add("0x62");
                DeviceAddressCollection.Add("0x63");
                DeviceAddressCollection.Add("0x64");
                DeviceAddressCollection.Add("0x65");
                DeviceAddressCollection.Add("0x66");
                DeviceAddressCollection.Add("0x67");
                DeviceAddressCollection.Add("0x68");
                DeviceAddressCollection.Add("0x69");
                DeviceAddressCollection.Add("0x6A");
                DeviceAddressCollection.Add("0x6B");
                DeviceAddressCollection.Add("0x6C");
                DeviceAddressCollection.Add("0x6D");
                DeviceAddressCollection.Add("0x6E");
                DeviceAddressCollection.Add("0x6F");
            }
            else
            {
                // Any type other than Factory, including empty or null, gets a list based on the
                // family: two addresses for SiT515x and SiT535x, four for SiT3521 and SiT3522.
                switch (DeviceFamily_SelectedKey)
                {
                    case "SiT5155":
                    case "SiT5156":
                    case "SiT5157":
                    case "SiT5356":
                    case "SiT5357":
                        DeviceAddressCollection.Clear();
                        DeviceAddressCollection.Add("0x62");
                        DeviceAddressCollection.Add("0x6A");
                        break;
                    case "SiT3521":
                    case "SiT3522":
                        DeviceAddressCollection.Clear();
                        DeviceAddressCollection.Add("0x60");
                        DeviceAddressCollection.Add("0x62");
                        DeviceAddressCollection.Add("0x68");
                        DeviceAddressCollection.Add("0x6A");
                        break;
                    // An unknown family leaves the list with its previous contents.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Checks the typed frequency: OK is on only when the text parses and, for the families
        /// with a range, lies between that family's Min and Max inclusive; the text box colour
        /// shows the result.
        /// </summary>
        public void FrequencyChanged()
        {
            // OK starts off, so an empty string ends with OK off and the colour unchanged.
            OkIsEnabled = false;
            // Null is not equal to "", so a null value goes on and fails the parse below.
            if (DeviceFrequency_SelectedValue != "")
            {
                OkIsEnabled = true;
                double frequencyValue;
                // Text that is no number, such as a lone dot, is marked like a value out of range.
                if (!double.TryParse(DeviceFrequency_SelectedValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out frequencyValue))
                {
                    TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                    OkIsEnabled = false;
                    return;
                }
                // Limits come as text from the part-number classes and are read with the invariant
                // culture, the same as the input. For example, "1,000.5" parses as 1000.5 and
                // passes if it lies between Min and Max.
                switch (DeviceFamily_SelectedKey)
                {
                    case "SiT3521":
                        // A value exactly equal to Max or Min is accepted, since only strictly
                        // greater or smaller values are marked.
                        if (frequencyValue > Convert.ToDouble(SiT3521.Max, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else
                        {
                            if (frequencyValue < Convert.ToDouble(SiT3521.Min, System.Globalization.CultureInfo.InvariantCulture))
                            {
                                TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                                OkIsEnabled = false;
                            }
                            else
                            {
                                TextBoxBackground = new SolidColorBrush(Colors.LightGreen);
                            }
                        }
                        break;
                    case "SiT3522":
                        if (frequencyValue > Convert.ToDouble(SiT3522.Max, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else if (frequencyValue < Convert.ToDouble(SiT3522.Min, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightGreen);
                        }
                        break;
                    // SiT5156 shares the SiT5356 limits.
                    case "SiT5156":
                    case "SiT5356":
                        if (frequencyValue > Convert.ToDouble(SiT5356.Max, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else
                        {
                            if (frequencyValue < Convert.ToDouble(SiT5356.Min, System.Globalization.CultureInfo.InvariantCulture))
                            {
                                TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                                OkIsEnabled = false;
                            }
                            else
                            {
                                TextBoxBackground = new SolidColorBrush(Colors.LightGreen);
                            }
                        }
                        break;
                    // SiT5157 shares the SiT5357 limits.
                    case "SiT5157":
                    case "SiT5357":
                        if (frequencyValue > Convert.ToDouble(SiT5357.Max, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else if (frequencyValue < Convert.ToDouble(SiT5357.Min, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            OkIsEnabled = false;
                        }
                        else
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.LightGreen);
                        }
                        break;
                    // SiT5155 and unknown families are not range-checked: a value that parses
                    // leaves OK on and the colour unchanged.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Final step of the picker: on hardware 0 it first saves the pending choice, then sets the
        /// frequency value that the rest of the program reads.
        /// </summary>
        public void OKButton()
        {
            // On hardware 0 OK is pressed at Supply Voltage, so NextButtonClick saves the voltage,
            // runs DeviceConfigurationChanged and moves OptionName on to Interface.
            if (App.hardwareID == 0){
                NextButtonClick();
            }
            // Both frequency setters write _frequencySelected, so a combo pick or a typed value
            // both land here and are copied unchanged.
            if (!string.IsNullOrEmpty(DeviceFrequencyTextSelected))
            {
                DeviceFrequency_SelectedValue = DeviceFrequencyTextSelected;
            }
            else if (DeviceFrequency_SelectedValue != "")
            {
                // With no frequency set and a static value that is not "" (null included), the
                // current combo choice is used; on hardware 0 that is the choice last held by
                // OptionSelected.
                DeviceFrequency_SelectedValue = OptionSelected;
            }
        }
    }
}
