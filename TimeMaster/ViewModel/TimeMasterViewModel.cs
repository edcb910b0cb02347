using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization; 
using System.Linq;
using System.Linq.Expressions; 

using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Reflection;
using System.IO;
using System.Windows.Threading;
using System.Threading;

using TimeMaster.Enums;
using TimeMaster.Model;
using TimeMaster.ViewModels;
using TimeMaster.Helpers.Update; 
using TimeMaster.Properties;
using TimeMaster.Helpers;

using System.Text.RegularExpressions;
using CustomControls;


namespace TimeMaster.ViewModel
{
    public class TimeMasterViewModel : ViewModelBase
    {
    
        /// <summary>
        /// Set true by both constructors and passed by value to every CommandHandler built below;
        /// nothing in this class changes it afterwards.
        /// </summary>
        private bool _canExecute;
        /// <summary>
        /// Each command getter builds a new CommandHandler and stores it here before returning it,
        /// so this field only holds whichever command was read last.
        /// </summary>
        public ICommand _clickCommand;
       

        /// <summary>
        /// Name of the view to show: View1, View2, View3 or EmptyView. The string constructor sets
        /// it, and InitializeStartUp sets it again from the device feature flags.
        /// </summary>
        public string SwitchView { get; set; }
        public static Object BackgroundLocker = new object();
        /// <summary>
        /// Static, so it is shared by every instance. InitializeStartUp clears it when no supported
        /// feature is found, Initialize passes it to AppendDeviceStatus, and
        /// FrequencySelector_Changed writes to the device only while it is true.
        /// </summary>
        public static bool PriteDexDeviceStatus = false;
        /// <summary>
        /// Starts true. InitializeStartUp treats the board as found only while this stays true.
        /// </summary>
        public static bool RightBoardConnected = true;
        /// <summary>
        /// Static backing field of OnBoardMessage. InitializeStartUp assigns it directly, which
        /// raises no change notification, while EmptyViewLabelSize is set through its property and
        /// does notify.
        /// </summary>
        public static string _onBoardMessage = string.Empty;
        /// <summary>
        /// Static backing field of EmptyViewLabelSize. InitializeStartUp sets it to "55" for the
        /// no-feature message and to "130" for every other message.
        /// </summary>
        public static string _emptyViewLabelSize = string.Empty;
        /// <summary>
        /// GetCurrentMethod runs inside the field initializer, which executes as part of
        /// construction, so this holds the constructor's name rather than the name of any later
        /// method.
        /// </summary>
        private string CurrentMethod = MethodBase.GetCurrentMethod().Name;
        /// <summary>
        /// False while a slider is held down. PullRangeSlider_Changed and FrequencySelector_Changed
        /// skip their device writes while it is false, and the mouse-up handlers set it back and
        /// send one write.
        /// </summary>
        private bool IsMouseUpExecuted = true;
        /// <summary>
        /// Replaced on every CheckDevice and InitializeDevice call. Handlers test its
        /// ifDeviceInited flag before they touch registers.
        /// </summary>
        public StatusState TimeMasterState = new StatusState();
        /// <summary>
        /// Working copy of registers Reg_0 to Reg_6. Handlers edit it either in place or by taking
        /// back the value a *_Specify call returns, and WriteDataToDevice and Register_Box read
        /// from it.
        /// </summary>
        DeviceRegisters devRegisters = new DeviceRegisters();
        /// <summary>
        /// Filled through ref by DivCalc_DE in FrequencySelector_Changed. Its status, FeedBackDiv,
        /// PostDiv and mDriver fields drive the error label and the three divider labels.
        /// </summary>
        CalcOutput CalculationOutput = new CalcOutput();
        /// <summary>
        /// Lookup tables from displayed option text to codes: pull range codes, voltage codes, and
        /// Reg5/Reg6 pairs per signaling type keyed by frequency band.
        /// </summary>
        ConstantsDictionary dictionary = new ConstantsDictionary();

        TimeMasterHelper _TimeMasterHelper;

        private Visibility _frequencyBoxVisibility;
        private Visibility _frequencySliderVisibility;
        private Visibility _frequencyComboBoxVisibility = Visibility.Collapsed;
        private Visibility _errorFreqVisibility = Visibility.Collapsed;
        private Visibility _reg0_Visibility;
        private Visibility _reg1_Visibility;
        private Visibility _reg2_Visibility;
        private Visibility _reg3_Visibility;
        private Visibility _reg4_Visibility;
        private Visibility _reg5_Visibility;
        private Visibility _reg6_Visibility;
        /// <summary>
        /// Each register label starts as Resources.Zero and is replaced by Register_Box with a
        /// 0x-prefixed hex string of at least four digits.
        /// </summary>
        private string _lableReg0 = Resources.Zero;
        private string _lableReg1 = Resources.Zero;
        private string _lableReg2 = Resources.Zero;
        private string _lableReg3 = Resources.Zero;
        private string _lableReg4 = Resources.Zero;
        private string _lableReg5 = Resources.Zero;
        private string _lableReg6 = Resources.Zero;

        string DisplayedView;
       /// <summary>
       /// Option lists bound to combo boxes. Each public property setter replaces the whole
       /// collection and then notifies.
       /// </summary>
       private ObservableCollection<string> _listOfFrequency = new ObservableCollection<string>();
       private ObservableCollection<string> _listPPM = new ObservableCollection<string>();
       private ObservableCollection<string> _listSignalingType = new ObservableCollection<string>();
       private ObservableCollection<string> _listDriveStrength = new ObservableCollection<string>();
       private ObservableCollection<string> _listVoltage = new ObservableCollection<string>();
      
       /// <summary>
       /// Readonly and exposed only through a getter, so bindings see the same collection instance
       /// for the lifetime of the view model.
       /// </summary>
       private readonly ObservableCollection<string> _outputFrequencyCollection = new ObservableCollection<string>();
       private SolidColorBrush _background = new SolidColorBrush(Colors.White);
       public string  _basePartNumber = string.Empty;
       /// <summary>
       /// Single backing field for both PullRangeSelectedMax and PullRangeSelectedMin.
       /// PullRangeSlider_Config writes Max first and Min second, so the field keeps the negative
       /// bound, such as "-10" for ±10 ppm. Code that needs the upper bound takes Math.Abs of it.
       /// </summary>
       private string  _pullRangeSlider = Resources.Zero;
       private string  _pullRangeSlValue = Resources.Zero;
       /// <summary>
       /// Requested output frequency in MHz as typed. FrequencySelector_Changed checks it against
       /// _minFrequencyValue and _maxFrequencyValue and converts it to Hz.
       /// </summary>
       public string  _frequency = string.Empty;
       public string  _frequencyOut = string.Empty;
       private string  _errorFreqContent = string.Empty;
       public string  _DefaultOutputFrequency = string.Empty;
       public string   _defaultSignalingType = string.Empty;
       public string   _defaultVoltageControl = string.Empty;
       public string   _maxFrequencyValue = string.Empty;
       public string   _minFrequencyValue = string.Empty;
       public string   _output_Value = string.Empty;
       private string _signalingTypeSelected;
       private string _vddSelected;
       private string _outputFreqSelected;
       private string _pullRangeValueSelected;
       private string   _driveStrengthValue;
       private string   _lablePFM;
       private string   _lablePostDiv;
       private string   _lableMDriver;

       /// <summary>
       /// Size of one slider step in ppm, as text. PullRangeTickness recomputes it from the
       /// selected range and _pullRangeTicknessStep.
       /// </summary>
       private string   _pullRangeSlTicknessValue = "1";
       /// <summary>
       /// Number of fine steps per tick. PullRangeTickStep clamps it between 1 and 2^25.
       /// </summary>
       private string   _pullRangeTicknessStep = "1";

        /// <summary>
        /// Leaves SwitchView null and DisplayedView unset; only command enabling is prepared.
        /// </summary>
        public TimeMasterViewModel()
        {
            _canExecute = true; 
        }
        /// <summary>
        /// Copies the requested view name into SwitchView when it is one of the three known names.
        /// Any other string, including null, selects EmptyView. The comparison is case-sensitive,
        /// so "View2" gives "View2" but "view2" gives "EmptyView".
        /// </summary>
        public TimeMasterViewModel(string DisplayedView)
        {
            _canExecute = true;
            this.DisplayedView = DisplayedView;

            if(DisplayedView== "View1")
            {
                SwitchView = "View1";
            }
            else if(DisplayedView== "View2")
            {
                SwitchView = "View2";
            }
            else if (DisplayedView == "View3")
            {
                SwitchView = "View3";
            }
            else
            {
                SwitchView = "EmptyView";
            }
           
           
  
        }

        #region API Call Definitions
 
        /// <summary>
        /// Opens the device through the lazily created helper and returns whatever OpenDevice
        /// returns.
        /// </summary>
        public HidDeviceWithRegs CheckDeviceID()
        {
            return TimeMasterHelper.OpenDevice();
        }   
        /// <summary>
        /// Opens and recognizes the device, then picks the view from the static flags: both flags
        /// set gives View1, DCXO only gives View2, AnyFreq only gives View3. The returned
        /// StatusState has ifDeviceInited true only in those three cases. Every other path sets the
        /// empty-view message and size and returns a state that is not initialized.
        /// </summary>
        public StatusState InitializeStartUp()
        {
            try
            {
                // The return value is ignored; success is judged afterwards by the helper's
                // _device field.
                TimeMasterHelper.OpenDevice();

                if (TimeMasterHelper._device != null)
                {
                    // Runs before the flag tests below, which read the static
                    // StatusState.DCXOenabled and AnyFreqEnabled.
                    TimeMasterHelper.Recognize_Device();

                    if (RightBoardConnected)
                    {
                        if ((StatusState.DCXOenabled == 1) && (StatusState.AnyFreqEnabled == 1))
                        {
                          SwitchView = "View1";  
                        }
                        else if ((StatusState.DCXOenabled == 1) && (StatusState.AnyFreqEnabled == 0))
                        {
                            SwitchView = "View2";     
                        }
                        else if ((StatusState.DCXOenabled == 0) && (StatusState.AnyFreqEnabled == 1))
                        {
                            SwitchView = "View3";
                        }
                        else
                        {
                            // Reached when both flags are 0 or when either flag holds some value
                            // other than 0 or 1. Only both-zero with PriteDexDeviceStatus true
                            // takes the first branch, which returns an empty errorMessage.
                            if ((StatusState.DCXOenabled == 0) && (StatusState.AnyFreqEnabled == 0) && PriteDexDeviceStatus)
                            {
                                 _onBoardMessage = "None of supported device features is detected!";
                                EmptyViewLabelSize = "55";
                                // Returns early, so the finish log line below is skipped and
                                // ifDeviceInited stays false.
                                return new StatusState { errorMessage = "" };
                            }
                            else
                            {
                                PriteDexDeviceStatus = false;
                                EmptyViewLabelSize = "130";
                                _onBoardMessage = "  No PriteDex Device";                               
                                return new StatusState { errorMessage = "No PriteDex Device" };
                            }
                        }

                        LogWriter.LogMessageToFile("InitEliteDemo - Finish");
                        return new StatusState { ifDeviceInited = true };
                    }
                    else
                    {
                        EmptyViewLabelSize = "130";
                        _onBoardMessage = "Board Disconnected";
                        return new StatusState { ifDeviceInited = false };
                    }
                }
                else
                {
                    EmptyViewLabelSize = "130";
                    _onBoardMessage = "Board Disconnected";
                    return new StatusState { ifDeviceInited = false };
                }

            }
            catch (Exception)
            {
                EmptyViewLabelSize = "130"; 
                _onBoardMessage = "  Restart software";  
                return new StatusState { errorMessage = "No PriteDex Device" };              
            }
        }
        #endregion

        #region Public Properties

        public ObservableCollection<string> OutputFrequencyCollection
        {
            get { return _outputFrequencyCollection; }
        }
        public ObservableCollection<string> SignalingTypeCollection
        {
            get { return _listSignalingType; }
            set
            {
                _listSignalingType = value;
                OnPropertyChanged("SignalingTypeCollection");
            }

        }
        public ObservableCollection<string> DriveStrengthCollection
        {
            get { return _listDriveStrength; }
            set
            {
                _listDriveStrength = value;
                OnPropertyChanged("DriveStrengthCollection");
            }

        }
        public ObservableCollection<string> VoltageCollection
        {
            get { return _listVoltage; }
            set
            {
                _listVoltage = value;
                OnPropertyChanged("VoltageCollection");
            }

        }
        public ObservableCollection<string> ListOfFrequencyCollection
        {
            get { return _listOfFrequency; }
            set
            {
                _listOfFrequency = value;
                OnPropertyChanged("ListOfFrequencyCollection");
            }

        }
        public ObservableCollection<string> PullRangeCollection
        {
            get { return _listPPM; }
            set
            {
                _listPPM = value;
                OnPropertyChanged("PullRangeCollection");
            }

        }
        /// <summary>
        /// Creates the helper on first read, so every caller in this class shares one instance
        /// until a different one is assigned. Assigning the same reference does nothing.
        /// </summary>
        public TimeMasterHelper TimeMasterHelper
        {
            get
            {
                if (_TimeMasterHelper == null)
                {
                    _TimeMasterHelper = new TimeMasterHelper();
                }
                return _TimeMasterHelper;
            }
            set
            {
                if (_TimeMasterHelper != value)
                {
                    _TimeMasterHelper = value;
                }
            }
        }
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
        RadioButtonsOE radioOE;

        /// <summary>
        /// Stored choice behind the two radio-button booleans. An equal value returns early;
        /// otherwise both IsOutputEnable and IsOutputDisable are announced, because changing the
        /// choice flips both.
        /// </summary>
        RadioButtonsOE RadioButtonsOE
        {
            get { return radioOE; }
            set
            {
                if (radioOE == value) return;
                radioOE = value;
                OnPropertyChanged("IsOutputEnable");
                OnPropertyChanged("IsOutputDisable");
            }
        }
        public bool IsOutputEnable
        {
            get { return this.RadioButtonsOE == RadioButtonsOE.radioButton_On; }
            set
            {
                // A false value leaves the choice as it is, but RadioButtons_OEChanged still runs
                // for the existing choice.
                this.RadioButtonsOE = value ? RadioButtonsOE.radioButton_On : this.RadioButtonsOE;
                this.RadioButtons_OEChanged();
            }
        }
        public bool IsOutputDisable
        {
            get { return this.RadioButtonsOE == RadioButtonsOE.radioButton_Off; }
            set
            {
                // Same pattern as IsOutputEnable: false keeps the current choice but still runs
                // the handler.
                this.RadioButtonsOE = value ? RadioButtonsOE.radioButton_Off : this.RadioButtonsOE;
                this.RadioButtons_OEChanged();
            }
        }  
      public string OnBoardMessage
        {
            get { return _onBoardMessage; }
            set
            {
                _onBoardMessage = value;
                OnPropertyChanged("OnBoardMessage");
            }
        }
        public string EmptyViewLabelSize
        {
            get { return _emptyViewLabelSize; }
            set
            {
                _emptyViewLabelSize = value;
                OnPropertyChanged("EmptyViewLabelSize");
            }
        }
        public string BasePartNumber
        {
            get { return _basePartNumber; }
            set
            {
                _basePartNumber = value;
                OnPropertyChanged("BasePartNumber");
            }
        }
        public string PullRangeSelectedMax
        {
            get { return _pullRangeSlider; }
            set
            {
                _pullRangeSlider = value;
                OnPropertyChanged("PullRangeSelectedMax");
            }
        }
        /// <summary>
        /// Reads and writes the same field as PullRangeSelectedMax, so both return the same text;
        /// see _pullRangeSlider.
        /// </summary>
        public string PullRangeSelectedMin
        {
            get { return _pullRangeSlider; }
            set
            {
                _pullRangeSlider = value;
                OnPropertyChanged("PullRangeSelectedMin");
            }
        }
        /// <summary>
        /// Accepts the new offset only inside the symmetric range. With _pullRangeSlider at "-10",
        /// "5" passes because 5 &gt;= -10 and 5 &lt;= 10, while "12" shows a warning instead. The
        /// field is stored before the test. An accepted value reaches PullRangeSlider_Changed
        /// before the view is notified, and an empty string skips both the test and the handler.
        /// </summary>
        public string PullRangeSliderValue
        {
            get { return _pullRangeSlValue; }
            set
            {
                _pullRangeSlValue = value;

                if (_pullRangeSlValue != "")
                {
                    if ((Convert.ToDouble(_pullRangeSlValue) >= Convert.ToDouble(_pullRangeSlider)) && (Convert.ToDouble(_pullRangeSlValue) <= Math.Abs(Convert.ToDouble(_pullRangeSlider))))
                    {
                        PullRangeSlider_Changed();
                        this.OnPropertyChanged("PullRangeSliderValue");
                    }
                    else
                    {
                        CustMessageBox.Show("Pull value out of selected pull range! ", "Warning", CustMessageBoxImage.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// Every assignment, including one from the bound text box, runs FrequencySelector_Changed
        /// before the view is notified, so typing a value goes to the board.
        /// </summary>
        public string FrequencyBox_Value
        {
            get { return _frequency; }
            set
            {
                _frequency = value;
                FrequencySelector_Changed();     
                this.OnPropertyChanged("FrequencyBox_Value");
            }
        }
        public string FrequencyBox_OUT
        {
            get { return _frequencyOut; }
            set
            {
                _frequencyOut = value;
                this.OnPropertyChanged("FrequencyBox_OUT");
            }
        }
        public Visibility FrequencyBoxVisibility
        {
            get { return _frequencyBoxVisibility; }
            set
            {
                _frequencyBoxVisibility = value;
                OnPropertyChanged("FrequencyBoxVisibility");
            }
        }
        public Visibility FrequencyComboBoxVisibility
        {
            get { return _frequencyComboBoxVisibility; }
            set
            {
                _frequencyComboBoxVisibility = value;
                OnPropertyChanged("FrequencyComboBoxVisibility");
            }
        }
        public Visibility FrequencySliderVisibility
        {
            get { return _frequencySliderVisibility; }
            set
            {
                _frequencySliderVisibility = value;
                OnPropertyChanged("FrequencySliderVisibility");
            }
        }
        public Visibility ErrorFreqVisibility
        {
            get { return _errorFreqVisibility; }
            set
            {
                _errorFreqVisibility = value;
                OnPropertyChanged("ErrorFreqVisibility");
            }
        }
        public string ErrorFreqContent
        {
            get { return _errorFreqContent; }
            set
            {
                _errorFreqContent = value;
                OnPropertyChanged("ErrorFreqContent");
            }
        }
        public Visibility Reg0_Visibility
        {
            get { return  _reg0_Visibility; }
            set
            {
                _reg0_Visibility = value;
                OnPropertyChanged("Reg0_Visibility");
            }
        }
        public Visibility Reg1_Visibility
        {
            get { return  _reg1_Visibility; }
            set
            {
                _reg1_Visibility = value;
                OnPropertyChanged("Reg1_Visibility");
            }
        }
        public Visibility Reg2_Visibility
        {
            get { return  _reg2_Visibility; }
            set
            {
                _reg2_Visibility = value;
                OnPropertyChanged("Reg2_Visibility");
            }
        }
        public Visibility Reg3_Visibility
        {
            get { return  _reg3_Visibility; }
            set
            {
                _reg3_Visibility = value;
                OnPropertyChanged("Reg3_Visibility");
            }
        }
        public Visibility Reg4_Visibility
        {
            get { return  _reg4_Visibility; }
            set
            {
                _reg4_Visibility = value;
                OnPropertyChanged("Reg4_Visibility");
            }
        }
        public Visibility Reg5_Visibility
        {
            get { return  _reg5_Visibility; }
            set
            {
                _reg5_Visibility = value;
                OnPropertyChanged("Reg5_Visibility");
            }
        }
        public Visibility Reg6_Visibility
        {
            get { return  _reg6_Visibility; }
            set
            {
                _reg6_Visibility = value;
                OnPropertyChanged("Reg6_Visibility");
            }
        }     
        public string DefaultOutputFrequency
        {
            get { return _DefaultOutputFrequency; }
            set
            {
                _DefaultOutputFrequency = value;
                OnPropertyChanged("DefaultOutputFrequency");
            }
        }
        public string DefaultSignalingType
        {
            get { return _defaultSignalingType; }
            set
            {
                _defaultSignalingType = value;
                OnPropertyChanged("DefaultSignalingType");
            }
        }
        public string DefaultVoltageControl
        {
            get { return _defaultVoltageControl; }
            set
            {
                _defaultVoltageControl = value;
                OnPropertyChanged("DefaultVoltageControl");
            }
        }
        public string MaxFrequencyValue
        {
            get { return _maxFrequencyValue; }
            set
            {
                _maxFrequencyValue = value;
                OnPropertyChanged("MaxFrequencyValue");
            }
        }
        public string MinFrequencyValue
        {
            get { return _minFrequencyValue; }
            set
            {
                _minFrequencyValue = value;
                OnPropertyChanged("MinFrequencyValue");
            }
        }
        public string Output_Value
        {
            get { return _output_Value; }
            set
            {
                _output_Value = value;
                OnPropertyChanged("Output_Value");
            }
        }
        /// <summary>
        /// The handler it triggers chooses registers from
        /// NavigationWindowViewModel.DeviceSignalingType_SelectedKey, not from the value stored
        /// here.
        /// </summary>
        public string SignalingTypeSelected
        {
            get { return _signalingTypeSelected; }
            set
            {
                _signalingTypeSelected = value;
                SignalingTypeSelector_Changed();
                OnPropertyChanged("SignalingTypeSelected");
            }
        }
        /// <summary>
        /// Runs VoltageSelector_Changed, which only edits devRegisters, so this setter sends
        /// nothing to the device.
        /// </summary>
        public string VoltageSelected
        {
            get { return _vddSelected; }
            set
            {
                _vddSelected = value;
                VoltageSelector_Changed();
                OnPropertyChanged("VoltageSelected");
            }
        }
        public string OutputFrequencyOptionSelected
         {
                    get { return _outputFreqSelected; }
                    set
                    {
                        _outputFreqSelected = value;
                        OnPropertyChanged("OutputFrequencyOptionSelected");
                    }
         }
        public string PullRangeTickValue
        {
            get { return _pullRangeSlTicknessValue; }
            set
            {
                _pullRangeSlTicknessValue = value;
                OnPropertyChanged("PullRangeTickValue");
            }
        }
        public string PullRangeTickStep
        {
            get { return _pullRangeTicknessStep; }
            set
            {
                if (Convert.ToDouble(value) > Math.Pow(2, 25))
                {
                    value = Math.Pow(2, 25).ToString();
                }           
                else if (Convert.ToDouble(value) < 1)
                {
                    value = "1";
                }

                _pullRangeTicknessStep = value;
                PullRangeTickness();
                OnPropertyChanged("PullRangeTickStep");
            }
        }
        /// <summary>
        /// Order matters. PullRangeSelector_Changed first sets the new slider bounds and writes the
        /// range, then PullRangeTickness derives the tick from the newly stored option text.
        /// </summary>
        public string PullRangeValueSelected
        {
            get { return _pullRangeValueSelected; }
            set
            {
                _pullRangeValueSelected = value;
                PullRangeSelector_Changed();
                PullRangeTickness();
                OnPropertyChanged("PullRangeValueSelected");
            }
        }
        public string DriveStrengthValue
        {
            get { return _driveStrengthValue; }
            set
            {
                _driveStrengthValue = value;
                DriveStrengthSelector_Changed();
                OnPropertyChanged("DriveStrengthValue");
            }
        }
        public string PFM_Value
        {
            get { return _lablePFM; }
            set
            {
                _lablePFM = value;
                OnPropertyChanged("PFM_Value");
            }
        }
        /// <summary>
        /// The resource text holds literal backslash-r-backslash-n pairs, and Replace turns each
        /// pair into a real line break for the tooltip; the six getters below do the same.
        /// </summary>
        public string Reg0_ToolTip
        {
            get { return Resources.ToolTipReg0.Replace("\\r\\n", "\r\n"); }
          
        }
        public string Reg1_ToolTip
        {
            get { return Resources.ToolTipReg1.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg2_ToolTip
        {
            get { return Resources.ToolTipReg2.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg3_ToolTip
        {
            get { return Resources.ToolTipReg3.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg4_ToolTip
        {
            get { return Resources.ToolTipReg4.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg5_ToolTip
        {
            get { return Resources.ToolTipReg5.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg6_ToolTip
        {
            get { return Resources.ToolTipReg6.Replace("\\r\\n", "\r\n"); }

        }
        public string Reg0_value
        {
            get { return  _lableReg0; }
            set
            {
                _lableReg0 = value;
                OnPropertyChanged("Reg0_value");
            }
        }
        public string Reg1_value
        {
            get { return  _lableReg1; }
            set
            {
                _lableReg1 = value;
                OnPropertyChanged("Reg1_value");
            }
        }
        public string Reg2_value
        {
            get { return  _lableReg2; }
            set
            {
                _lableReg2 = value;
                OnPropertyChanged("Reg2_value");
            }
        }
        public string Reg3_value
        {
            get { return  _lableReg3; }
            set
            {
                _lableReg3 = value;
                OnPropertyChanged("Reg3_value");
            }
        }
        public string Reg4_value
        {
            get { return  _lableReg4; }
            set
            {
                _lableReg4 = value;
                OnPropertyChanged("Reg4_value");
            }
        }
        public string Reg5_value
        {
            get { return  _lableReg5; }
            set
            {
                _lableReg5 = value;
                OnPropertyChanged("Reg5_value");
            }
        }
        public string Reg6_value
        {
            get { return  _lableReg6; }
            set
            {
                _lableReg6 = value;
                OnPropertyChanged("Reg6_value");
            }
        }
        public string PostDiv_Value
        {
            get { return _lablePostDiv; }
            set
            {
                _lablePostDiv = value;
                OnPropertyChanged("PostDiv_Value");
            }
        }
        public string MDriver_Value
        {
            get { return _lableMDriver; }
            set
            {
                _lableMDriver = value;
                OnPropertyChanged("MDriver_Value");
            }
        }  
        
        /// <summary>
        /// Status bar text and color. Only AppendToStatusView and AppendToStatusColor change them,
        /// and each replaces the old value entirely.
        /// </summary>
        public string _statusBarView= string.Empty;
        public string _statusBarColor = string.Empty;

        public string StatusBarView
        {
            get { return _statusBarView; }
        }
        
        public string StatusBarColor
        {
            get { return _statusBarColor; }
        }

        public void AppendToStatusView(string text)
        {
            _statusBarView = text;
            this.OnPropertyChanged("StatusBarView");

        }

        public void AppendToStatusColor(string text)
        {
            _statusBarColor = text;
            this.OnPropertyChanged("StatusBarColor");

        }

        private bool _IsTimeMasterBusy;
        /// <summary>
        /// The setters from here through BusyStatus raise change notification only when the value
        /// actually changes.
        /// </summary>
        public bool IsTimeMasterBusy
        {
            get { return _IsTimeMasterBusy; }
            set
            {
                if (_IsTimeMasterBusy != value)
                {
                    _IsTimeMasterBusy = value;
                    this.OnPropertyChanged("IsTimeMasterBusy");
                }
            }
        }

        int _ProgressValue;
        public int ProgressValue
        {
            get { return _ProgressValue; }
            set
            {
                if (_ProgressValue != value)
                {
                    _ProgressValue = value;
                    this.OnPropertyChanged("ProgressValue");
                }
            }
        }

        Style _BusyStyle;
        public Style BusyStyle
        {
            get { return _BusyStyle; }
            set
            {
                if (_BusyStyle != value)
                {
                    _BusyStyle = value;
                    this.OnPropertyChanged("BusyStyle");
                }
            }
        }

        string _BusyTitle;
        public string BusyTitle
        {
            get { return _BusyTitle; }
            set
            {
                if (_BusyTitle != value)
                {
                    _BusyTitle = value;
                    this.OnPropertyChanged("BusyTitle");
                }
            }
        }

        string _BusyStatus;
        public string BusyStatus
        {
            get { return _BusyStatus; }
            set
            {
                if (_BusyStatus != value)
                {
                    _BusyStatus = value;
                    this.OnPropertyChanged("BusyStatus");
                }
            }
        }
        #endregion

        #region Public Commands

        /// <summary>
        /// Static, so bindings can read the version without an instance.
        /// </summary>
        public static string CurrentAppVersion
        {
            get { return Constants.CurrentAppVersionShort;}
        }
        #region Menu Items


       
        /// <summary>
        /// Every command getter creates a fresh CommandHandler on each read. It wraps one method of
        /// this class together with the value _canExecute has at that moment.
        /// </summary>
        public ICommand Menu_Initialize { get { return _clickCommand= new CommandHandler(() => this.InitializeButton(), _canExecute); } }
        public ICommand PullRangeLeftArrowCommand { get { return _clickCommand = new CommandHandler(() => this.SlideLeft(), _canExecute); } }
        public ICommand PullRangeRightArrowCommand { get { return _clickCommand = new CommandHandler(() => this.SlideRight(), _canExecute); } }
        public ICommand Menu_Quit { get { return _clickCommand = new CommandHandler(() => this.QuitClick(), _canExecute); } }
        public ICommand Menu_Abort { get { return _clickCommand = new CommandHandler(() => this.AbortClick(), _canExecute); } }
        public ICommand Menu_ViewFirstManual { get { return _clickCommand = new CommandHandler(() => this.ViewFirstManual(), _canExecute); } }
        public ICommand Menu_ViewSecondManual { get { return _clickCommand = new CommandHandler(() => this.ViewSecondManual(), _canExecute); } }
        public ICommand Menu_Update { get { return _clickCommand = new CommandHandler(() => this.CheckForUpdatesClick(), _canExecute); } }
        public ICommand Menu_About { get { return _clickCommand = new CommandHandler(() => this.AboutClick(), _canExecute); } }
        /// <summary>
        /// The mouse-down commands clear IsMouseUpExecuted and the mouse-up commands set it again
        /// and write, so a drag sends one device write at its end.
        /// </summary>
        public ICommand SliderFreqMouseDown { get { return _clickCommand = new CommandHandler(() => this.FrequencyPrevMouseDownEventHandler(), _canExecute); } }
        public ICommand SliderFreqMouseUp { get { return _clickCommand = new CommandHandler(() => this.FrequencyPrevMouseUpEventHandler(), _canExecute); } }
        public ICommand SliderPullMouseDown { get { return _clickCommand = new CommandHandler(() => this.PullPrevMouseDownEventHandler(), _canExecute); } }
        public ICommand SliderPullMouseUp { get { return _clickCommand = new CommandHandler(() => this.PullPrevMouseUpEventHandler(), _canExecute); } }
       

        #endregion // Menu Items
        #region Busy State Helpers

        /// <summary>
        /// Each busy-state setter locks this instance before assigning, so calls from other
        /// threads, such as the startup thread in Initialize, run one at a time.
        /// </summary>
        public void SetProgressMethod(int value)
        {
            lock (this)
            {
                ProgressValue = value;
            }
        }
        /// <summary>
        /// Inverted: passing true clears IsTimeMasterBusy and enables the view, while passing false
        /// marks it busy.
        /// </summary>
        public void SetIsEnableViewMethod(bool value)
        {
            lock (this)
            {
                IsTimeMasterBusy = !value;
            }
        }
        public void SetBusyTitleMethod(string title)
        {
            lock (this)
            {
                BusyTitle = title;
            }
        }
        public void SetBusyStyleMethod(Style style)
        {
            lock (this)
            {
                BusyStyle = style;
            }
        }
        public void SetBusyStatusMethod(string message)
        {
            lock (this)
            {
                BusyStatus = message;
            }
        }
        #endregion

        /// <summary>
        /// Looks for the PDF in the process's current working directory, which is not necessarily
        /// the executable's folder. UseShellExecute hands the file to whatever program the system
        /// associates with PDFs, and any failure to start one shows a message instead of throwing.
        /// </summary>
        public void ViewFirstManual()
        {
            string fileName = Environment.CurrentDirectory;
            fileName += @"\SiT6701DM Manual.pdf";

            if (File.Exists(fileName))
            {
                try
                {
                    Process process = new Process
                    {
                        StartInfo = { FileName = fileName, UseShellExecute = true }
                    };
                    process.Start();
                }
                catch
                {
                    CustMessageBox.Show("Failed to open user manual. Please check if you have Acrobat Reader or other PDF viewer installed.", "Failed to open user manual", CustMessageBoxImage.None);
                }
            }

            else
            {
                CustMessageBox.Show("No manual file! \n Reinstall \"TimeMaster\" to fix it.", "Error", CustMessageBoxImage.None);
            }
        }

        /// <summary>
        /// Same steps as ViewFirstManual, for the second manual's file name.
        /// </summary>
        public void ViewSecondManual()
        {
            string fileName = Environment.CurrentDirectory;
            fileName += @"\SiT6702DM Manual.pdf";

            if (File.Exists(fileName))
            {
                try
                {
                    Process process = new Process
                    {
                        StartInfo = { FileName = fileName, UseShellExecute = true }
                    };
                    process.Start();
                }
                catch
                {
                    CustMessageBox.Show("Failed to open user manual. Please check if you have Acrobat Reader or other PDF viewer installed.", "Failed to open user manual", CustMessageBoxImage.None);
                }
            }

            else
            {
                CustMessageBox.Show("No manual file! \n Reinstall \"TimeMaster\" to fix it.", "Error", CustMessageBoxImage.None);
            }
        }

        /// <summary>
        /// Builds the About view with its own view model that shares this helper, and binds the
        /// view's OK property two-way to the view model's OK. It then shows the window modally,
        /// centered on screen; ShowDialog blocks until the window closes.
        /// </summary>
        public void AboutClick()
        {
            Views.About.AboutView AboutView = new Views.About.AboutView();
            ViewModels.AboutViewModel AboutViewModel = new ViewModels.AboutViewModel(TimeMasterHelper);
            Binding b = new Binding("OK");
            b.Mode = BindingMode.TwoWay;
            b.Source = AboutViewModel;
            AboutView.SetBinding(Views.About.AboutView.OKProperty, b);
            AboutView.DataContext = AboutViewModel;
            CustWindow AboutWindow = new CustWindow(new Header()
            {
                Title = "About",
                HeaderImageSrc = Constants.Logo,
            },
                  new Footer(),
                  AboutView)
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyleCustom = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            AboutWindow.ShowDialog();


        }
        /// <summary>
        /// The menu path passes true, while Initialize starts the update check with false from its
        /// background thread.
        /// </summary>
        public void CheckForUpdatesClick()
        {
            CheckUpdate(true);
        }
        public void CheckUpdate(bool ask)
        {
            UpdateHelper.AsyncCheckUpdateOnServer(ask);
        }
        #endregion
        #region Functionality definition
        public void Initialize()
        {
            Thread thread;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
                InitializeDevice();
                AppendDeviceStatus(PriteDexDeviceStatus);
                // Settings are applied only when InitializeDevice reported success, because each
                // of them writes to the board.
                if (TimeMasterState.ifDeviceInited) On_LoadGUI_Settings();

                thread = new Thread(() =>
                {
                    this.SetBusyStatusMethod(string.Empty);
                    UpdateHelper.AsyncCheckUpdateOnServer(false);

                    // Re-enables the view only if it has been marked busy by the time this thread
                    // gets here.
                    if (IsTimeMasterBusy)
                    {
                        SetIsEnableViewMethod(true);
                    }
                });

                // TrySetApartmentState has to be called before Start, and it returns false instead
                // of throwing when the state cannot be set.
                thread.TrySetApartmentState(ApartmentState.STA);
                thread.Start();
            }
            catch
            {
                CustMessageBox.Show("Error! Can't start devices!", Resources.ErrorFunction, CustMessageBoxImage.None);
            }
        }
        /// <summary>
        /// The parameter hides the static field of the same name. A message box appears only when
        /// no PriteDex device was reported while the expected board is connected. The status bar
        /// then follows ifDeviceInited alone.
        /// </summary>
        public void AppendDeviceStatus(bool PriteDexDeviceStatus)
        {
            if (!PriteDexDeviceStatus && RightBoardConnected)
            {
               
                if(TimeMasterState.errorMessage!="")
                {
                    CustMessageBox.Show(TimeMasterState.errorMessage, Resources.ErrorFunction, CustMessageBoxImage.None);
                }
                else
                {
                    CustMessageBox.Show("Error! DUT not found! Please check DUT connection and re-initialize the board (SystemCheck->Initialize)", Resources.ErrorFunction, CustMessageBoxImage.None);
                }
                
            }

            if (TimeMasterState.ifDeviceInited == true)
            {
                AppendStatusConnected();
            }
            else
            {
                AppendStatusDisconnected();
            }
        }
        /// <summary>
        /// Restarts the whole program instead of reopening the device: Restart launches a new
        /// process, and Shutdown then closes this WPF application.
        /// </summary>
        public void InitializeButton()
        {
            try
            {
                System.Windows.Forms.Application.Restart();
                System.Windows.Application.Current.Shutdown();
            }
            catch
            {
                CustMessageBox.Show("Error! Can't start device!", Resources.ErrorFunction, CustMessageBoxImage.None);
            }
        }
        /// <summary>
        /// Replaces the state with whatever InitializeEvalBoard returns for this view model; every
        /// later ifDeviceInited test reads from it.
        /// </summary>
        public void InitializeDevice()
        {
                TimeMasterState = TimeMasterHelper.InitializeEvalBoard(this); 

        }
        /// <summary>
        /// Called at the start of most handlers, so each user action refreshes TimeMasterState from
        /// the board before registers are touched.
        /// </summary>
        public void CheckDevice()
        {
            TimeMasterState = TimeMasterHelper.BoardStatus(this);
        }
        /// <summary>
        /// Setting IsOutputEnable runs RadioButtons_OEChanged, which checks the board and writes
        /// the output-enable setting. Setting VoltageSelected then applies the navigation window's
        /// voltage choice to devRegisters. A 50 ms pause follows.
        /// </summary>
        public void On_LoadGUI_Settings()
        {
            if (TimeMasterState.ifDeviceInited == true)
            {   
                IsOutputEnable = true;                    
                VoltageSelected = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;             
                System.Threading.Thread.Sleep(50);
            }
        }
        /// <summary>
        /// Hardware IDs 0 and 1 each add their own board name to the Connected text, shown in
        /// green. Any other ID shows Disconnected in coral, the same as AppendStatusDisconnected.
        /// </summary>
        public void AppendStatusConnected()
        {
            if (App.hardwareID == 0)
            {
                AppendToStatusView(Resources.Connected + " SiT6701DM");
                AppendToStatusColor(Resources.ColorGreen);
            }

            else if (App.hardwareID == 1)
            {
                AppendToStatusView(Resources.Connected + " SiT6702DM");
                AppendToStatusColor(Resources.ColorGreen);
            }

            else
            {
                AppendToStatusView(Resources.Disconnected);
                AppendToStatusColor(Resources.ColorCoral);
            }

           

            
        }
        public void AppendStatusDisconnected()
        {
            AppendToStatusView(Resources.Disconnected);
            AppendToStatusColor(Resources.ColorCoral);
        }

        #endregion
        #region Menu Functionality Definition

        void QuitClick()
        {
            // Kill ends the current process at once.
            Process.GetCurrentProcess().Kill();

            (System.Windows.Application.Current as App).CloseApp();
        }
        /// <summary>
        /// Re-applies the startup GUI settings: output enable on, plus the navigation window's
        /// voltage choice.
        /// </summary>
        public void AbortClick()
        {
                On_LoadGUI_Settings();
        }
        #endregion
        #region GUI Things

        public void PullRangeTickness()
        {
            string PPMSelValueTemp = Regex.Match(PullRangeValueSelected, @"-?\d+(?:\.\d+)?").Value;
            PullRangeTickValue = (((Convert.ToDouble(PPMSelValueTemp)) / (Math.Pow(2, 25) - 1)) * (Convert.ToDouble(_pullRangeTicknessStep))).ToString("F7");
        }

        /// <summary>
        /// Moves the offset down by one tick and clamps it at the lower bound. From "0" with tick
        /// "0.0000003" it becomes "-0.0000003". Once the result would reach PullRangeSelectedMin,
        /// for example "-10", the bound itself is used. Assigning PullRangeSliderValue runs the
        /// range check and then PullRangeSlider_Changed.
        /// </summary>
        public void SlideLeft()
        {
            string PPMLeftArrowTemp = (Convert.ToDouble(_pullRangeSlValue) - Convert.ToDouble(_pullRangeSlTicknessValue)).ToString("F7");

            if ((Convert.ToDouble(PullRangeSelectedMin)) < (Convert.ToDouble(PPMLeftArrowTemp)))
            {
                PullRangeSliderValue = PPMLeftArrowTemp;
            }
            else
            {
                PullRangeSliderValue = PullRangeSelectedMin;
            }
        }

        /// <summary>
        /// Mirror of SlideLeft. The upper bound is Math.Abs of PullRangeSelectedMax, because the
        /// shared field holds the negative bound. From "9.9999999", adding "0.0000003" gives
        /// 10.0000002, which is not below 10, so the value becomes "10.0000000".
        /// </summary>
        public void SlideRight()
        {
            string PPMRightArrowTemp = (Convert.ToDouble(_pullRangeSlValue) + Convert.ToDouble(_pullRangeSlTicknessValue)).ToString("F7");

            if ((Math.Abs(Convert.ToDouble(PullRangeSelectedMax))) > (Convert.ToDouble(PPMRightArrowTemp)))
            {
                PullRangeSliderValue = PPMRightArrowTemp;
            }
            else
            {
                PullRangeSliderValue = Math.Abs(Convert.ToDouble(PullRangeSelectedMax)).ToString("F7");
            }

        }

        /// <summary>
        /// Refreshes the board status, then sets the output-enable code in devRegisters and writes
        /// it. Turning output on skips the write when the navigation window's device control is
        /// "Pin"; turning it off always writes. Labels refresh in both cases, and a disconnected
        /// board only shows a message.
        /// </summary>
        public void RadioButtons_OEChanged()
        {
            try
            {
                CheckDevice();

                if (TimeMasterState.ifDeviceInited == true)
                {
                    // A 20 ms pause separates the status check from the register edits.
                    System.Threading.Thread.Sleep(20);
                    switch (this.RadioButtonsOE)
                    {
                        case Enums.RadioButtonsOE.radioButton_On:
                            Output_Value = "Enabled";
                            TimeMasterHelper.OutputEnable_Specify(devRegisters, 1); 
                            if(NavigationWindowViewModel.DeviceControl_SelectedKey != "Pin")
                            {
                               TimeMasterHelper.WriteDataToDevice(devRegisters, 1, 1);
                            }
                                  
                         
                            break;

                        case RadioButtonsOE.radioButton_Off:
                            Output_Value = "Disabled";
                            TimeMasterHelper.OutputEnable_Specify(devRegisters, 0);
                            TimeMasterHelper.WriteDataToDevice(devRegisters, 1, 1);
                            break;
                    }
                    Register_Box();
                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }

            catch
            {
                CustMessageBox.Show("Error! Can't set Output Enable!", Resources.ErrorFunction, CustMessageBoxImage.Error);
            }
        }

        public void PullRangeSlider_Config(string value)
        {
            PullRangeSelectedMax = "+" + Convert.ToDouble(value).ToString();
            PullRangeSelectedMin = "-" + Convert.ToDouble(value).ToString();
        }

        /// <summary>
        /// Finds the pull-range code for the selected option and stores the slider offset in
        /// devRegisters through Pull_Specify. It writes unless a slider is being dragged, refreshes
        /// the labels and recomputes the pulled output frequency. Option text with no dictionary
        /// entry changes nothing. Any exception, such as an empty _frequency, blanks
        /// FrequencyBox_OUT.
        /// </summary>
        public void PullRangeSlider_Changed()
        {
            try
            {
                CheckDevice();

                if (TimeMasterState.ifDeviceInited == true)
                {
                    // Scans the keys for an exact match with the stored option text;
                    // FirstOrDefault then reads the code stored under that same key.
                    foreach (string arg in dictionary.PullRangeOptionsKeyValue.Keys)
                    {
                        if (arg == _pullRangeValueSelected)
                        {
                            float pullRangeCode =
                                 dictionary.PullRangeOptionsKeyValue.FirstOrDefault(kvp => kvp.Key == arg).Value;
                            // Here the slider text is parsed with the invariant culture, whereas
                            // the range check in PullRangeSliderValue used the thread culture.
                            devRegisters = TimeMasterHelper.Pull_Specify(devRegisters, 
                                pullRangeCode,
                                float.Parse(PullRangeSliderValue, CultureInfo.InvariantCulture.NumberFormat));


                            if (IsMouseUpExecuted == true)
                            {
                               TimeMasterHelper.WriteDataToDevice(devRegisters, 0, 2);
                            }
                            Register_Box();

                            // Output frequency shifted by the pull in ppm: 100 MHz with "10" gives
                            // 100 × (1 + 10 / 1e6) = "100.001000".
                            FrequencyBox_OUT = (Convert.ToDouble(_frequency) * (1 + (Convert.ToDouble(_pullRangeSlValue) / 1e6))).ToString("F6");

                        }
                    }
                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Can't set Pull Range. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }
            catch
            {
                FrequencyBox_OUT = "";
            }

        }

        /// <summary>
        /// Maps the sixteen ± ppm option texts to range codes 0 through 15 and sets the slider
        /// bounds to match. Any other text leaves the bounds and the range code unchanged, but the
        /// register masking, the write and the label refresh after the chain still run.
        /// </summary>
        public void PullRangeSelector_Changed()
        {
            try
            {
                CheckDevice();

                if (TimeMasterState.ifDeviceInited == true)
                {
                    // The reset goes through PullRangeSliderValue, so it is checked against the
                    // bounds left from the previous option. Zero always fits a symmetric range, so
                    // PullRangeSlider_Changed runs here with the newly stored option.
                    PullRangeSliderValue = Resources.Zero;

                    if (PullRangeValueSelected == "±6.25 ppm")
                    {
                        PullRangeSlider_Config("6.25");       
                        devRegisters = TimeMasterHelper.PullRange_Specify(devRegisters, 0);
                    }
                    else if (PullRangeValueSelected == "±10 ppm")
                    {
                        PullRangeSlider_Config("10");
                        devRegisters = TimeMasterHelper.PullRange_Specify(devRegisters, 1);
                    }
                    else if (PullRangeValueSelected == "±12.5 ppm")
                    {
                        PullRangeSlider_Config("12.5");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 2);
                    }
                    else if (PullRangeValueSelected == "±25 ppm")
                    {
                        PullRangeSlider_Config("25");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 3);
                    }
                    else if (PullRangeValueSelected == "±50 ppm")
                    {
                        PullRangeSlider_Config("50");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 4);
                    }
                    else if (PullRangeValueSelected == "±80 ppm")
                    {
                        PullRangeSlider_Config("80");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 5);
                    }
                    else if (PullRangeValueSelected == "±100 ppm")
                    {
                        PullRangeSlider_Config("100");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 6);
                    }
                    else if (PullRangeValueSelected == "±125 ppm")
                    {
                        PullRangeSlider_Config("125");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 7);
                    }
                    else if (PullRangeValueSelected == "±150 ppm")
                    {
                        PullRangeSlider_Config("150");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 8);
                    }
                    else if (PullRangeValueSelected == "±200 ppm")
                    {
                        PullRangeSlider_Config("200");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 9);
                    }
                    else if (PullRangeValueSelected == "±400 ppm")
                    {
                        PullRangeSlider_Config("400");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 10);
                    }
                    else if (PullRangeValueSelected == "±600 ppm")
                    {
                        PullRangeSlider_Config("600");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 11);
                    }
                    else if (PullRangeValueSelected == "±800 ppm")
                    {
                        PullRangeSlider_Config("800");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 12);
                    }
                    else if (PullRangeValueSelected == "±1200 ppm")
                    {
                        PullRangeSlider_Config("1200");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 13);
                    }
                    else if (PullRangeValueSelected == "±1600 ppm")
                    {
                        PullRangeSlider_Config("1600");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 14);
                    }
                    else if (PullRangeValueSelected == "±3200 ppm")
                    {
                        PullRangeSlider_Config("3200");
                        TimeMasterHelper.PullRange_Specify(devRegisters, 15);
                    }

                    // Reg_0 is cleared, and Reg_1 keeps only bits 10 to 15 through the 0xFC00 mask
                    // before the write. For example, 0x1234 becomes 0x1000 and 0x03FF becomes
                    // 0x0000.
                    devRegisters.Reg_0 = 0;
                    devRegisters.Reg_1 &= 0xfc00;    

                    TimeMasterHelper.WriteDataToDevice(devRegisters, 0, 3);
                    Register_Box();
                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Can't set Pull. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }
            catch
            {
                CustMessageBox.Show("Error! Can't set Pull Range!", Resources.ErrorFunction, CustMessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Maps the sixteen texts "5x (Default)" through "20x" to codes 0 through 15 in order, so
        /// "12x" gives 7. Unknown text skips the register change but still refreshes the labels and
        /// writes.
        /// </summary>
        public void DriveStrengthSelector_Changed()
        {
            try
            {
                CheckDevice();

                if (TimeMasterState.ifDeviceInited == true)
                {
                    if (DriveStrengthValue == "5x (Default)")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 0);                      
                    }
                    else if (DriveStrengthValue == "6x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 1);
                        
                    }
                    else if (DriveStrengthValue == "7x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 2);
   
                    }
                    else if (DriveStrengthValue == "8x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 3);
                        
                    }
                    else if (DriveStrengthValue == "9x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 4);
                        
                    }
                    else if (DriveStrengthValue == "10x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 5);
                      
                    }
                    else if (DriveStrengthValue == "11x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 6);
                       
                    }
                    else if (DriveStrengthValue == "12x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 7);
                        
                    }
                    else if (DriveStrengthValue == "13x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 8);
                       
                    }
                    else if (DriveStrengthValue == "14x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 9);
                       
                    }
                    else if (DriveStrengthValue == "15x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 10);
                      
                    }
                    else if (DriveStrengthValue == "16x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 11);
                       
                    }
                    else if (DriveStrengthValue == "17x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 12);
                       
                    }
                    else if (DriveStrengthValue == "18x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 13);
                       
                    }
                    else if (DriveStrengthValue == "19x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 14);
                       
                    }
                    else if (DriveStrengthValue == "20x")
                    {
                        TimeMasterHelper.Drive_Strength_Specify(devRegisters, 15);
                       
                    }

                    Register_Box();

                    // Written after the label refresh, so the labels show the new value even when
                    // the write throws; that exception is caught and reported below.
                    TimeMasterHelper.WriteDataToDevice(devRegisters, 5, 2);

                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Can't set Drive Strength. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }

            catch
            {
                CustMessageBox.Show("Error! Can't set Drive Strength!", Resources.ErrorFunction, CustMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// For LVDS, LVPECL or HCSL it first sorts _frequency into a band string. It then looks up
        /// that band in the matching table and puts the Reg5 and Reg6 values into devRegisters.
        /// Nothing is sent to the device here; only the labels refresh. Any other key, or a band
        /// with no entry, leaves the registers unchanged.
        /// </summary>
        public void SignalingTypeSelector_Changed()
        {
             try
                {
                    CheckDevice();

                    if (TimeMasterState.ifDeviceInited == true)
                    {
                        int Reg5Value, Reg6Value; 

                        if (NavigationWindowViewModel.DeviceSignalingType_SelectedKey == "LVDS")
                        {
                            // Sets OutputFrequencyOptionSelected from _frequency so the band
                            // lookup below can match. An empty _frequency throws here and ends in
                            // the catch below.
                            CheckFrequencyForOutPut();

                            foreach (string arg in dictionary.LVDSOptionsKeyValueValue.Keys)
                            {
                                if (arg == OutputFrequencyOptionSelected)
                                {
                                    Reg5Value = dictionary.LVDSOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg5;
                                    Reg6Value = dictionary.LVDSOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg6;

                                    TimeMasterHelper.Signaling_Type_Specify(devRegisters, Convert.ToUInt16(Reg5Value), Convert.ToUInt16(Reg6Value));                                

                                }
                            }
                        }

                        else if (NavigationWindowViewModel.DeviceSignalingType_SelectedKey == "LVPECL")
                        {
                            CheckFrequencyForOutPut();

                            foreach (string arg in dictionary.LVPECLOptionsKeyValueValue.Keys)
                            {
                                if (arg == OutputFrequencyOptionSelected)
                                {
                                    Reg5Value = dictionary.LVPECLOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg5;
                                    Reg6Value = dictionary.LVPECLOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg6;

                                    TimeMasterHelper.Signaling_Type_Specify(devRegisters, Convert.ToUInt16(Reg5Value), Convert.ToUInt16(Reg6Value));

                                }
                            }
                        }


                        else if (NavigationWindowViewModel.DeviceSignalingType_SelectedKey == "HCSL")
                        { 
                            CheckFrequencyForOutPut();

                            foreach (string arg in dictionary.HCSLOptionsKeyValueValue.Keys)
                            {
                                if (arg == OutputFrequencyOptionSelected)
                                {
                                    Reg5Value = dictionary.HCSLOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg5;
                                    Reg6Value = dictionary.HCSLOptionsKeyValueValue.FirstOrDefault(kvp => kvp.Key == arg).Value.valueReg6;

                                    TimeMasterHelper.Signaling_Type_Specify(devRegisters, Convert.ToUInt16(Reg5Value), Convert.ToUInt16(Reg6Value));
                                   
                                }
                            }
                        }
                        Register_Box();
                    }
                    else
                    {
                        CustMessageBox.Show("TimeMaster disconnected. Can't set Driver Control. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                    }
                }

                catch
                {
                    CustMessageBox.Show("DriverControlsSelector_Changed issues", Resources.ErrorFunction, CustMessageBoxImage.None);
                }
        }

         /// <summary>
         /// Chooses the band whose text matches the table keys: 100 gives "1 - 250(MHz)", 300 gives
         /// "250.000001 - 340(MHz)" and 700 gives "600.000001 - 725(MHz)". Values below 1 or above
         /// 725 leave the previous band selected.
         /// </summary>
         public void CheckFrequencyForOutPut()
        {
            if (Convert.ToDouble(_frequency) >= 1 && Convert.ToDouble(_frequency) <= 250)
            {
                OutputFrequencyOptionSelected = "1 - 250(MHz)";
            }
            else if (Convert.ToDouble(_frequency) > 250 && Convert.ToDouble(_frequency) <= 340)
            {
                OutputFrequencyOptionSelected = "250.000001 - 340(MHz)";
            }
            else if (Convert.ToDouble(_frequency) > 340 && Convert.ToDouble(_frequency) <= 600)
            {
                OutputFrequencyOptionSelected = "340.000001 - 600(MHz)";
            }
            else if (Convert.ToDouble(_frequency) > 600 && Convert.ToDouble(_frequency) <= 725)
            {
                OutputFrequencyOptionSelected = "600.000001 - 725(MHz)";
            }
        }

        /// <summary>
        /// Unlike the other handlers it does not call CheckDevice, so it relies on the last
        /// TimeMasterState. It sets the voltage code in devRegisters but neither writes to the
        /// device nor refreshes the labels.
        /// </summary>
        public void VoltageSelector_Changed()
        {
            try
            {
                if (TimeMasterState.ifDeviceInited == true)
                {
                    foreach (string arg in dictionary.VoltageOptionsKeyValue.Keys)
                    {
                        if (arg == VoltageSelected)
                        {
                            int voltageCode =
                                dictionary.VoltageOptionsKeyValue.FirstOrDefault(kvp => kvp.Key == arg).Value;

                            devRegisters = TimeMasterHelper.VoltageEnable_Specify(devRegisters, Convert.ToUInt16(voltageCode));
                        }
                    }
                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Can't set VDD. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }

            catch
            {
                CustMessageBox.Show("VoltageOptions issues", Resources.ErrorFunction, CustMessageBoxImage.None);
            }
        }

         
        /// <summary>
        /// Names of the public fields of DeviceRegisters, found by reflection; GetFields does not
        /// promise any particular order.
        /// </summary>
        public List<string> GetDataSourceTypes()
        {
            return typeof(DeviceRegisters).GetFields().Select(field => field.Name).ToList();
        }

        /// <summary>
        /// ToString("X4") does the formatting, padding each value to at least four hex digits. The
        /// format item only adds the prefix, because a string argument ignores the X specifier. For
        /// Reg_1 = 255 the label becomes "0x00FF".
        /// </summary>
        public void Register_Box()
        {
            Reg0_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_0).ToString("X4"));
            Reg1_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_1).ToString("X4"));
            Reg2_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_2).ToString("X4"));
            Reg3_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_3).ToString("X4"));
            Reg4_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_4).ToString("X4"));
            Reg5_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_5).ToString("X4"));
            Reg6_value = String.Format("0x{0:X}", Convert.ToInt32(devRegisters.Reg_6).ToString("X4"));
        }

        /// <summary>
        /// Returns true at the first hole whose lower and upper bounds, both inclusive, contain the
        /// frequency. For a hole from 100 to 110, both 100 and 110 count. If no hole matches, or
        /// reading the table throws, the result is false.
        /// </summary>
        public bool CheckHoles(double Frequency)
        {
            bool frequencyInHoles;

            try
            {
               
                foreach (var holeKeyValue in FrequencyHolesDefinition._Type1FrequencyHoles)
                {
                    if ((Frequency >= holeKeyValue.Key) && (Frequency <= holeKeyValue.Value))
                    {
                        frequencyInHoles = true;
                        return frequencyInHoles;
                    }
                }
                frequencyInHoles = false;
            }
            catch(Exception)
            {
                frequencyInHoles = false;
            }
            return frequencyInHoles;
        }

        /// <summary>
        /// Runs on every change to the frequency text. An empty or out-of-range value turns the box
        /// coral, reapplies the pull slider and refreshes the labels without computing dividers. A
        /// value within limits updates the signaling registers, computes dividers for the frequency
        /// in Hz, and on success fills the divider labels and the pulled output. Status 1 stops
        /// before any write.
        /// </summary>
        public void FrequencySelector_Changed()
        {
            LogWriter.LogMessageToFile(System.Reflection.MethodBase.GetCurrentMethod().Name + " - Start");

            try
            {
                CheckDevice();
                if (TimeMasterState.ifDeviceInited == true)
                {
                    if ((FrequencyBox_Value != null) && (FrequencyBox_Value != ""))
                    {
                        // The limits come from _minFrequencyValue and _maxFrequencyValue as text,
                        // and both bounds are inclusive.
                        if ((Convert.ToDouble(_frequency) >= Convert.ToDouble(_minFrequencyValue))
                             && (Convert.ToDouble(_frequency) <= Convert.ToDouble(_maxFrequencyValue)))
                        {
                            TextBoxBackground = new SolidColorBrush(Colors.White);
                            SignalingTypeSelector_Changed();
                            // Converted with the invariant culture and truncated by the cast:
                            // 156.25 gives 156250000, and fractional hertz are dropped.
                            uint outputFreqHz = (uint)(Convert.ToDouble(_frequency, CultureInfo.InvariantCulture.NumberFormat) * 1e6);
                            // Hole checking applies only to the two listed part numbers, and a
                            // frequency inside a hole turns the box coral.
                            if (BasePartNumber == "SiT3521" || BasePartNumber == "SiT3522")
                            {
                                bool isOutputFreqInHoles = CheckHoles(Convert.ToDouble(_frequency)) ;
                                if (isOutputFreqInHoles == true)
                                {
                                    TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                                }
                                else
                                {
                                    TextBoxBackground = new SolidColorBrush(Colors.White);
                                }
                            }

                            // DivCalc_DE receives devRegisters and fills CalculationOutput through
                            // ref. Status 1 marks a frequency it cannot produce, and the early
                            // return then leaves the labels and the device unchanged.
                            TimeMasterHelper.DivCalc_DE(devRegisters, outputFreqHz, ref CalculationOutput);
                            if(CalculationOutput.status == 1)
                            {
                                TextBoxBackground = new SolidColorBrush(Colors.LightCoral);                                                         
                                ErrorFrequencyLabelCondition("Unsupported frequency!", Visibility.Visible);
                                return;
                            }

                            ErrorFrequencyLabelCondition("", Visibility.Collapsed);
                            Register_Box();
                            TextBoxBackground = new SolidColorBrush(Colors.White);
                            PFM_Value = CalculationOutput.FeedBackDiv.ToString("F6");
                            PostDiv_Value = CalculationOutput.PostDiv.ToString("F0");
                            MDriver_Value = CalculationOutput.mDriver.ToString("F0");
                            FrequencyBox_OUT = (Convert.ToDouble(_frequency) * (1 + (Convert.ToDouble(_pullRangeSlValue) / 1e6))).ToString("F6");                           

                            // Writing requires a detected device and no slider being dragged. A
                            // nonzero pull is first reset to zero through PullRangeSliderValue,
                            // which runs PullRangeSlider_Changed and its own write;
                            // WriteDataToDevice with arguments 3 and 4 then follows.
                            if (PriteDexDeviceStatus && IsMouseUpExecuted == true)
                            {
                                if (Convert.ToDouble(_pullRangeSlValue) != 0)
                                {
                                    PullRangeSliderValue = Resources.Zero;
                                }
                                TimeMasterHelper.WriteDataToDevice(devRegisters, 3, 4);
                            }

                        }
                        else
                        {
                            // PullRangeSlider_Changed still runs, so the pulled output value
                            // follows the new text even when the frequency is out of range.
                            ErrorFrequencyLabelCondition("Frequency out of range!", Visibility.Visible);
                            TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                            PullRangeSlider_Changed();
                            Register_Box();
                        }
                    }
                    else
                    {
                        // With an empty box and a matched pull option, the pull is still applied.
                        // FrequencyBox_OUT is then blanked by PullRangeSlider_Changed's catch when
                        // _frequency fails to parse.
                        TextBoxBackground = new SolidColorBrush(Colors.LightCoral);
                        PullRangeSlider_Changed();
                        Register_Box();
                    }

                    LogWriter.LogMessageToFile(System.Reflection.MethodBase.GetCurrentMethod().Name + " - Finish!");
                }
                else
                {
                    CustMessageBox.Show("TimeMaster disconnected. Please Initialize TimeMaster!", Resources.ErrorFunction, CustMessageBoxImage.Error);
                }
            }             

            catch (Exception)
            {
               // Exceptions here, including parse failures of the limit texts, are only logged; no
               // message box is shown.
               LogWriter.LogMessageToFile(System.Reflection.MethodBase.GetCurrentMethod().Name + " - Error!");
            }
        }

        public void ErrorFrequencyLabelCondition(string errorMessage, Visibility visibilityStatus)
        {
            ErrorFreqContent = errorMessage;
            ErrorFreqVisibility = visibilityStatus;
        }


        /// <summary>
        /// Handling the MouseUp event for Frequency slider.
        /// </summary>
        public void FrequencyPrevMouseUpEventHandler()
        {
            // Set back first, so the pull reset below is written by PullRangeSlider_Changed before
            // the final write with arguments 3 and 4.
            IsMouseUpExecuted = true;

            if (Convert.ToDouble(_pullRangeSlValue) != 0)
            {
                PullRangeSliderValue = Resources.Zero;
            }
            TimeMasterHelper.WriteDataToDevice(devRegisters, 3, 4);
        }

        /// <summary>
        /// Handling the MOuseDown event for the Frequency slider.
        /// </summary>
        public void FrequencyPrevMouseDownEventHandler()
        {
            // While false, frequency changes made by dragging update the labels but do not reach
            // the device.
            IsMouseUpExecuted = false;
        }

        /// <summary>
        /// Handling the MouseUp event for Pull slider.
        /// </summary>
        public void PullPrevMouseUpEventHandler()
        {
            IsMouseUpExecuted = true;

            // Sends devRegisters with the same arguments PullRangeSlider_Changed uses, once for
            // the whole drag.
            TimeMasterHelper.WriteDataToDevice(devRegisters, 0, 2);

        }

        /// <summary>
        /// Handling the MouseDown event for the Pull slider.
        /// </summary>
        public void PullPrevMouseDownEventHandler()
        {
            // While false, PullRangeSlider_Changed still edits devRegisters and the labels on each
            // slider move but holds back its write.
            IsMouseUpExecuted = false;
        }

        #endregion

    }

}
