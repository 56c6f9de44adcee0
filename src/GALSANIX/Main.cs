/*
 * Main WPF window of a tool that sends IBIS data sets over serial ports, and keeps four stores: a
 * dictionary of data sets, templates, flows of trigger steps, and serial ports. Each store is read
 * from an XML file under the application-data folder at start and written back when it changes or
 * the window closes. The constructor runs a fixed chain of Initialize methods, and only then
 * enables the commands. Commands that send something set IbisSender.Data, while
 * OnIbisSenderCallback, handed to the sender at construction, writes each data set's bytes to
 * every selected port. A System.Timers timer polls the serial ports, and settings are saved to
 * Properties.Settings.Default on each change.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using GALSANIX.Classes;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.IbisFlows;
using GALSANIX.Classes.IbisFlowTriggers;
using GALSANIX.Classes.IbisSender;
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Classes.Logger;
using GALSANIX.Models;
using GALSANIX.Services;
using Microsoft.Runtime.CompilerServices;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using ResizeMode = System.Windows.ResizeMode;
using Timer = System.Timers.Timer;
using Window = System.Windows.Window;
using WindowState = System.Windows.WindowState;

namespace GALSANIX {
    public partial class Main : Window, INotifyPropertyChanged {
        #region Member

        /// <summary>
        /// Used by OnGridSizeChanged to remember which side of a grid's width threshold was last
        /// laid out, so the layout is not applied again on every size change; only the two Handled
        /// values are ever assigned in this class.
        /// </summary>
        private enum WindowResizingState : byte {
            BelowMinimumAndUnhandled = 1,
            BelowMinimumAndHandled = 2,
            OverMinimumAndUnhandled = 3,
            OverMinimumAndHandled = 4,
        }

        /// <summary>
        /// Created in InitializeTimer, disabled in OnClosing and disposed by the static Dispose;
        /// being static lets Dispose reach it without a window instance.
        /// </summary>
        private static Timer SerialPortObserver;
        /// <summary>
        /// Holds a path ending in a backslash, so file names from the settings are appended
        /// directly; it is assigned only through ApplicationDataPath once the folder exists.
        /// </summary>
        private string AppDataPath;
        /// <summary>
        /// Backing field for IbisFlowActive; some command handlers test it directly before going
        /// through the property.
        /// </summary>
        private IbisFlow ibisFlowActive;
        /// <summary>
        /// Holds the step taken by the copy command; paste adds a clone of it, so the held copy is
        /// never inserted itself.
        /// </summary>
        private IbisFlowTriggerAbstract _ibisFlowTriggerCopy;
        /// <summary>
        /// Number of serial ports in the Open state; static, so every Main instance shares one
        /// count.
        /// </summary>
        private static int _serialPortsActive = 0;
        /// <summary>
        /// The three list filters start empty, and an empty filter lets every row through the
        /// predicates set in InitializeItemSources.
        /// </summary>
        private static string _ibisDataSetListFilter = "";
        private static string _ibisFlowsListFilter = "";
        private static string _ibisTemplatesListFilter = "";
        /// <summary>
        /// Number of data sets with IsActive set, recomputed by OnIbisDataSetPropertyChanged.
        /// </summary>
        private int _ibisDataSetsActive;
        /// <summary>
        /// Starts as OverMinimumAndHandled, so the first OnGridSizeChanged on a grid wider than its
        /// threshold returns without rearranging anything; the XAML layout is taken as the wide
        /// layout.
        /// </summary>
        private WindowResizingState windowState = WindowResizingState.OverMinimumAndHandled;
        /// <summary>
        /// Screen point of the last left mouse press on a grid, compared in
        /// OnDataGridPreviewMouseMove to decide when a move becomes a drag.
        /// </summary>
        private Point _mouseEventStartPoint;
        /// <summary>
        /// True while DragDrop.DoDragDrop runs, so mouse moves during the drag do not start another
        /// one.
        /// </summary>
        private bool _mouseEventIsDrag;
        /// <summary>
        /// Filled by InitializeShortCuts with the five stored HotKey objects, in the order given by
        /// the comments there.
        /// </summary>
        private List<HotKey> hotKeys = new List<HotKey>();
        private HotKeyHost hotKeyHost;
        /// <summary>
        /// Set true as the constructor's last step; the Can...Command methods return it, so send
        /// and activate commands stay disabled while initialization runs.
        /// </summary>
        private readonly bool IsCoreInitialized;
        #endregion
        #region Properties

        /// <summary>
        /// Keys are data set type names with "Ibis" removed: type IbisDS003a gets key "DS003a". The
        /// double-click handlers index the dictionary by a data set's Name, so they rely on that
        /// Name being one of these keys.
        /// </summary>
        public SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract> IbisDictionary { get; set; }
        /// <summary>
        /// Replaced by InitializeSerialPortCollection; the grid is bound to the replacing instance.
        /// </summary>
        public ObservableCollection<SerialPortEx> SerialPortCollection { get; set; } = new ObservableCollection<SerialPortEx>();
        public ObservableCollection<IbisTemplate> IbisTemplates { get; set; }
        public ObservableCollection<IbisFlow> IbisFlows { get; set; }

        /// <summary>
        /// Switching flows cancels the old one, stores the new one, notifies, and then sets
        /// IsActive on it. Setting the flow that is already active returns early, which also ends
        /// the re-entry when OnIbisFlowPropertyChanged assigns the same flow back after its
        /// IsActive changes. Assigning null cancels the current flow and leaves none active.
        /// </summary>
        public IbisFlow IbisFlowActive {
            get { return ibisFlowActive; }
            set {
                if(ibisFlowActive != null && ibisFlowActive.Equals(value)) return;
                // Disable currnt
                ibisFlowActive?.CancelFlow();
                ibisFlowActive = value;
                OnPropertyChanged();
                // Start new selected flow
                if(value != null) value.IsActive = true;
            }
        }

        /// <summary>
        /// Changes only when a different object is assigned, and then raises PropertyChanged.
        /// </summary>
        public IbisFlowTriggerAbstract IbisFlowTriggerCopy {
            get { return _ibisFlowTriggerCopy; }
            set {
                if(_ibisFlowTriggerCopy != null && _ibisFlowTriggerCopy.Equals(value)) return;
                _ibisFlowTriggerCopy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Trigger types offered for new flow steps; OnAddFlowCommand creates an instance of the
        /// one picked in FlowTriggerComboBox.
        /// </summary>
        public static List<Type> IbisFlowTriggers => IbisFlow.GetTriggerTypeList();

        /// <summary>
        /// Every LogLevel value, in declaration order, for a selection list.
        /// </summary>
        public static IEnumerable<LogLevel> LogLevels => Enum.GetValues(typeof(LogLevel)).Cast<LogLevel>();

        /// <summary>
        /// The setter applies the level to the logger first, then stores it and saves the settings.
        /// </summary>
        public static LogLevel LogLevel {
            get { return Properties.Settings.Default.LogLevel; }
            set {
                Logger.SetLevel(value);
                Properties.Settings.Default.LogLevel = value;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Created in InitializeIbisSender, which must run before InitializeIbisFlows, since that
        /// method hands this sender to IbisFlowTriggerAbstract.
        /// </summary>
        public IbisSender IbisSender { get; set; }

        /// <summary>
        /// Raises PropertyChanged only when the count actually changes.
        /// </summary>
        public int IbisDataSetsActive {
            get { return _ibisDataSetsActive; }
            set {
                if(IbisDataSetsActive.Equals(value)) return;
                _ibisDataSetsActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Can be set from a serial port event off the UI thread, so the warning for zero open
        /// ports is logged through the application dispatcher. Because the count starts at 0 and
        /// equal values return early, no warning is logged when no port was open to begin with; it
        /// appears only when the count drops from 1 or more to 0.
        /// </summary>
        public int SerialPortsActive {
            get { return _serialPortsActive; }
            set {
                if(_serialPortsActive.Equals(value)) return;
                if(value == 0) Application.Current.Dispatcher.Invoke(new Action(() => { Logger.Warning(Properties.Resources.SERIAL_PORT_INACTIVE); }));
                _serialPortsActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CLR wrapper for ScaleValueProperty; values pass through OnCoerceScaleValue and each
        /// change is saved by OnScaleValueChanged.
        /// </summary>
        public double ScaleValue {
            get { return (double)GetValue(ScaleValueProperty); }
            set { SetValue(ScaleValueProperty, value); }
        }

        /// <summary>
        /// When set, selecting a template sends it and selecting a flow activates it (see the two
        /// SelectionChanged handlers). There is no equality check, so every assignment saves the
        /// settings and notifies.
        /// </summary>
        public bool TemplatesEasySend {
            get { return Properties.Settings.Default.TemplatesEasySend; }
            set {
                Properties.Settings.Default.TemplatesEasySend = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setter pushes the value to IbisSender before saving, so it must not be set before
        /// InitializeIbisSender has run; the getter reads only the settings, which is why
        /// InitializeIbisSender can use it before the sender exists.
        /// </summary>
        public bool IbisSenderContinuousEnabled {
            get { return Properties.Settings.Default.IbisSenderContinuousEnabled; }
            set {
                IbisSender.SendContinuous = value;
                Properties.Settings.Default.IbisSenderContinuousEnabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pushed to the sender and saved on every assignment; InitializeIbisSender hands 0 instead
        /// when continuous sending is disabled.
        /// </summary>
        public int IbisSenderContinuousInterval {
            get { return Properties.Settings.Default.IbisSenderContinuousInterval; }
            set {
                IbisSender.SendInterval = value;
                Properties.Settings.Default.IbisSenderContinuousInterval = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After storing the text, the default view of the data set grid is refreshed so the filter
        /// predicate from InitializeItemSources runs again; the grid must therefore already have
        /// its ItemsSource.
        /// </summary>
        public string IbisDataSetListFilter {
            get { return _ibisDataSetListFilter; }
            set {
                if(_ibisDataSetListFilter.Equals(value)) return;
                _ibisDataSetListFilter = value;
                OnPropertyChanged();

                CollectionViewSource.GetDefaultView(IbisDataSetsDataGrid.ItemsSource).Refresh();
            }
        }

        /// <summary>
        /// Same pattern as IbisDataSetListFilter, refreshing the flows grid's view.
        /// </summary>
        public string IbisFlowsListFilter {
            get { return _ibisFlowsListFilter; }
            set {
                if(_ibisFlowsListFilter.Equals(value)) return;
                _ibisFlowsListFilter = value;
                OnPropertyChanged();

                CollectionViewSource.GetDefaultView(IbisFlowsDataGrid.ItemsSource).Refresh();
            }
        }

        /// <summary>
        /// Same pattern as IbisDataSetListFilter, refreshing the templates grid's view.
        /// </summary>
        public string IbisTemplatesListFilter {
            get { return _ibisTemplatesListFilter; }
            set {
                if(_ibisTemplatesListFilter.Equals(value)) return;
                _ibisTemplatesListFilter = value;
                OnPropertyChanged();

                CollectionViewSource.GetDefaultView(IbisTemplatesDataGrid.ItemsSource).Refresh();
            }
        }

        /// <summary>
        /// Key and Modifiers are copied into the stored HotKey instead of replacing it, so the
        /// object placed in hotKeys by InitializeShortCuts is the one that changes.
        /// </summary>
        public HotKey ShortcutsFormSend {
            get { return Properties.Settings.Default.ShortcutsFormSend; }
            set {
                if(Properties.Settings.Default.ShortcutsFormSend?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFormSend.Key = value.Key;
                Properties.Settings.Default.ShortcutsFormSend.Modifiers = value.Modifiers;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the Enabled flag of the stored send hot key and saves the settings.
        /// </summary>
        public bool ShortcutsFormSendSystemWide {
            get { return Properties.Settings.Default.ShortcutsFormSend.Enabled; }
            set {
                if(Properties.Settings.Default.ShortcutsFormSend?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFormSend.Enabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like ShortcutsFormSend: the stored HotKey is changed in place and saved.
        /// </summary>
        public HotKey ShortcutsFlowsStepActivate {
            get { return Properties.Settings.Default.ShortcutsFlowsStepActivate; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepActivate?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepActivate.Key = value.Key;
                Properties.Settings.Default.ShortcutsFlowsStepActivate.Modifiers = value.Modifiers;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the Enabled flag of the stored activate-step hot key and saves.
        /// </summary>
        public bool ShortcutsFlowsStepActivateSystemWide {
            get { return Properties.Settings.Default.ShortcutsFlowsStepActivate.Enabled; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepActivate?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepActivate.Enabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like ShortcutsFormSend, for the step-forward hot key.
        /// </summary>
        public HotKey ShortcutsFlowsStepForward {
            get { return Properties.Settings.Default.ShortcutsFlowsStepForward; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepForward?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepForward.Key = value.Key;
                Properties.Settings.Default.ShortcutsFlowsStepForward.Modifiers = value.Modifiers;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the Enabled flag of the step-forward hot key and saves.
        /// </summary>
        public bool ShortcutsFlowsStepForwardSystemWide {
            get { return Properties.Settings.Default.ShortcutsFlowsStepForward.Enabled; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepForward?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepForward.Enabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like ShortcutsFormSend, for the step-backward hot key.
        /// </summary>
        public HotKey ShortcutsFlowsStepBackward {
            get { return Properties.Settings.Default.ShortcutsFlowsStepBackward; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepBackward?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepBackward.Key = value.Key;
                Properties.Settings.Default.ShortcutsFlowsStepBackward.Modifiers = value.Modifiers;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the Enabled flag of the step-backward hot key and saves.
        /// </summary>
        public bool ShortcutsFlowsStepBackwardSystemWide {
            get { return Properties.Settings.Default.ShortcutsFlowsStepBackward.Enabled; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsStepBackward?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsStepBackward.Enabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like ShortcutsFormSend, for the pause hot key.
        /// </summary>
        public HotKey ShortcutsFlowsPause {
            get { return Properties.Settings.Default.ShortcutsFlowsPause; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsPause?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsPause.Key = value.Key;
                Properties.Settings.Default.ShortcutsFlowsPause.Modifiers = value.Modifiers;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the Enabled flag of the pause hot key and saves.
        /// </summary>
        public bool ShortcutsFlowsPauseSystemWide {
            get { return Properties.Settings.Default.ShortcutsFlowsPause.Enabled; }
            set {
                if(Properties.Settings.Default.ShortcutsFlowsPause?.Equals(value) ?? false) return;
                Properties.Settings.Default.ShortcutsFlowsPause.Enabled = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Creates the folder when it is missing. If creation throws, the error is logged and
        /// AppDataPath keeps its previous value, so the files are then looked up under that earlier
        /// path.
        /// </summary>
        public string ApplicationDataPath {
            get { return AppDataPath; }
            set {
                try {
                    if(!Directory.Exists(value)) Directory.CreateDirectory(value);
                    AppDataPath = value;
                } catch (Exception e) {
                    Logger.Error(Properties.Resources.MESSAGES_DATAPATH_CREATE_FAILED, e.Message);
                }
            }
        }

        /// <summary>
        /// The setter only stores and saves the code; InitializeCore applies it to the UI culture
        /// at start-up.
        /// </summary>
        public string ApplicationLanguageCode {
            get { return Properties.Settings.Default.ApplicationLanguage; }
            set {
                if(Properties.Settings.Default.ApplicationLanguage.Equals(value)) return;
                Properties.Settings.Default.ApplicationLanguage = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lists specific and installed Win32 cultures that have a folder named after the culture,
        /// relative to the working directory, containing IBIS.Resources.dll; for culture "de-DE"
        /// that is "de-DE\IBIS.Resources.dll".
        /// </summary>
        public static List<CultureInfo> ApplicationLanguageCodes {
            get {
                return new List<CultureInfo>(
                    CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures)
                        .Where(element => File.Exists(element.Name + "\\IBIS.Resources.dll")));
            }
        }

        /// <summary>
        /// Inserts the executing assembly's version into the ABOUT_VERSION resource format.
        /// </summary>
        public static string Version { get { return string.Format(Properties.Resources.ABOUT_VERSION, Assembly.GetExecutingAssembly().GetName().Version.ToString()); } }

        /// <summary>
        /// All commands are created in InitializeCommands, which runs after InitializeComponent;
        /// the internal setters keep them from being replaced outside the assembly.
        /// </summary>
        public ICommand SendFormularCommand { get; internal set; }
        public ICommand AddPredefinedCommand { get; internal set; }
        public ICommand AddTemplateCommand { get; internal set; }
        public ICommand AddFlowCommand { get; internal set; }
        public ICommand SelectIbisDataSetCommand { get; internal set; }
        public ICommand SelectSerialPortCommand { get; internal set; }
        public ICommand SelectIbisStartupDataCommand { get; internal set; }
        public ICommand SendTemplateCommand { get; internal set; }
        public ICommand EditTemplateCommand { get; internal set; }
        public ICommand RenameTemplateCommand { get; internal set; }
        public ICommand DeleteTemplateCommand { get; internal set; }
        public ICommand ActivateFlowCommand { get; internal set; }
        public ICommand RenameFlowCommand { get; internal set; }
        public ICommand RunFlowCommand { get; internal set; }
        public ICommand PauseFlowCommand { get; internal set; }
        public ICommand CancelFlowCommand { get; internal set; }
        public ICommand MoveFlowCommand { get; internal set; }
        public ICommand DeleteFlowCommand { get; internal set; }
        public ICommand EditFlowsStepCommand { get; internal set; }
        public ICommand RenameFlowsStepCommand { get; internal set; }
        public ICommand CopyFlowsStepCommand { get; internal set; }
        public ICommand PasteFlowsStepCommand { get; internal set; }
        public ICommand DeleteFlowsStepCommand { get; internal set; }
        public ICommand SendFlowsStepCommand { get; internal set; }
        public ICommand ChangeScaleViewUpCommand { get; internal set; }
        public ICommand ChangeScaleViewDownCommand { get; internal set; }
        public ICommand ChangeFullscreenCommand { get; internal set; }

        #endregion
        #region Constructor/Destructor

        /// <summary>
        /// The order matters. InitializeCore sets the UI culture before InitializeComponent loads
        /// the XAML; the sender exists before flows are loaded; all collections are loaded before
        /// InitializeItemSources binds them; and the expander restore runs last because it walks
        /// the grid's generated visual tree. DataContext and IsCoreInitialized come last, so
        /// bindings and command checks see a complete window.
        /// </summary>
        public Main() {
            InitializeCore();
            InitializeComponent();
            InitializeCommands();
            InitializeLogger();
            InitializeIbisSender();
            InitializeIbisDictionary();
            InitializeIbisTemplates();
            InitializeIbisFlows();
            InitializeSerialPortCollection();
            InitializeItemSources();
            InitializeImages();
            InitializeTimer();
            InitializeUserDependedContent();
            InitializeIbisDataSetsDataGrid();

            DataContext = this;
            IsCoreInitialized = true;
        }

        /// <summary>
        /// The arguments are ignored; all set-up comes from the parameterless constructor.
        /// </summary>
        public Main(string[] args) : this() { }

        #endregion
        #region Private Methods (Initalizations)

        /// <summary>
        /// Sets the UI culture from the stored language code, fixes the data folder and restores
        /// the saved scale.
        /// </summary>
        private void InitializeCore() {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.ApplicationLanguage);

            // The trailing backslash lets file names be appended directly, as in
            // ApplicationDataPath + FileNameLog.
            ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\WinIBIS\";
            // Goes through coercion and OnScaleValueChanged, so the coerced value is saved
            // straight back to the settings.
            ScaleValue = Properties.Settings.Default.MainWindowScaleValue;
        }

        /// <summary>
        /// Commands built with a lambda ignore their parameter, while method-group commands receive
        /// the row or value passed by the binding. Run, pause, move, cancel and paste share
        /// CanHandleActiveFlowCommand.
        /// </summary>
        private void InitializeCommands() {
            SendFormularCommand = new RelayCommand(param => OnSendFormularCommand(), CanSendFormularCommand);
            AddPredefinedCommand = new RelayCommand(param => OnAddPredefinedCommand());
            AddTemplateCommand = new RelayCommand(param => OnAddTemplateCommand());
            AddFlowCommand = new RelayCommand(param => OnAddFlowCommand());
            SelectIbisDataSetCommand = new RelayCommand(OnSelectIbisDataSetCommand);
            SelectSerialPortCommand = new RelayCommand(OnSelectSerialPortCommand);
            SelectIbisStartupDataCommand = new RelayCommand(OnSelectIbisStartupDataCommand);

            SendTemplateCommand = new RelayCommand(OnSendTemplateCommand, CanSendTemplateCommand);
            // Reuses the double-click handler with null event arguments; its e?. check lets the
            // null through, so the edit still happens.
            EditTemplateCommand = new RelayCommand(param => OnIbisTemplatesDataGridDoubleClick(IbisTemplatesDataGrid, null));
            RenameTemplateCommand = new RelayCommand(OnRenameTemplateCommand);
            DeleteTemplateCommand = new RelayCommand(OnDeleteTemplateCommand);

            ActivateFlowCommand = new RelayCommand(OnActivateFlowCommand, CanActivateFlowCommand);
            RenameFlowCommand = new RelayCommand(OnRenameFlowCommand);
            RunFlowCommand = new RelayCommand(param => OnRunFlowCommand(), CanHandleActiveFlowCommand);
            PauseFlowCommand = new RelayCommand(param => OnPauseFlowCommand(), CanHandleActiveFlowCommand);
            MoveFlowCommand = new RelayCommand(OnMoveFlowCommand, CanHandleActiveFlowCommand);
            CancelFlowCommand = new RelayCommand(param => OnCancelFlowCommand(), CanHandleActiveFlowCommand);
            DeleteFlowCommand = new RelayCommand(OnDeleteFlowCommand);

            SendFlowsStepCommand = new RelayCommand(OnSendFlowsStepCommand, CanSendFlowsStepCommand);
            // Reuses the step double-click handler with null event arguments, loading the selected
            // step's template into the form.
            EditFlowsStepCommand = new RelayCommand(param => OnFlowActiveDataGridDoubleClick(FlowActiveDataGrid, null));
            RenameFlowsStepCommand = new RelayCommand(OnRenameFlowsStepCommand);
            CopyFlowsStepCommand = new RelayCommand(OnCopyFlowsStepCommand);
            PasteFlowsStepCommand = new RelayCommand(OnPasteFlowsStepCommand, CanHandleActiveFlowCommand);
            DeleteFlowsStepCommand = new RelayCommand(OnDeleteFlowsStepCommand);

            ChangeFullscreenCommand = new RelayCommand(param => OnChangeFullscreenCommand());
            // Steps of 0.1 in either direction; coercion stops the scale at 0.1, so 0.15 stepped
            // down becomes 0.05 and then 0.1.
            ChangeScaleViewUpCommand = new RelayCommand(param => OnChangeScaleViewCommand(0.1));
            ChangeScaleViewDownCommand = new RelayCommand(param => OnChangeScaleViewCommand(-0.1));
        }

        /// <summary>
        /// Creates the logger, applies the saved level and points it at the log file in the data
        /// folder before the first entries are written.
        /// </summary>
        private void InitializeLogger() {
            Logger.Create();
            Logger.SetLevel(LogLevel);
            Logger.SetLogFile(ApplicationDataPath + Properties.Settings.Default.FileNameLog);

            Logger.Info(string.Format(Properties.Resources.MAIN_VERSION, Assembly.GetExecutingAssembly().GetName().Version));
            Logger.Info(Properties.Resources.LOG_START);
        }

        /// <summary>
        /// An interval of 0 is passed when continuous sending is off; OnIbisSenderCallback is the
        /// sender's callback for each send.
        /// </summary>
        private void InitializeIbisSender() {
            int interval = IbisSenderContinuousEnabled ? IbisSenderContinuousInterval : 0;
            IbisSender = new IbisSender(interval, OnIbisSenderCallback);
        }

        /// <summary>
        /// Loads the saved dictionary if its file exists, and a load failure is logged and leaves
        /// the dictionary empty. Then every data set class not yet present is added, each entry
        /// gets its handlers and predefined files, and the active count is set up by calling the
        /// change handler once with null arguments.
        /// </summary>
        private void InitializeIbisDictionary() {
            IbisDictionary = new SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract>();
            if(File.Exists(ApplicationDataPath + Properties.Settings.Default.FileNameIbisSettings)) {
                try {
                    XmlSerializer deserializer = new XmlSerializer(typeof(SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract>));

                    using (FileStream stream = new FileStream(ApplicationDataPath + Properties.Settings.Default.FileNameIbisSettings, FileMode.Open)) {
                        IbisDictionary = (SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract>)deserializer.Deserialize(XmlReader.Create(stream));
                    }
                    Logger.Success(Properties.Resources.ERROR_IBIS_DATA_LOADED_OK);
                } catch (Exception e) {
                    Logger.Error(Properties.Resources.ERROR_IBIS_DATA_LOADED, e.Message);
                }
            }

            // add all types which are selected as default (constructor param = true)
            foreach (Type type in typeof(Main).Assembly.GetTypes().Where(element => element.Namespace == "GALSANIX.Classes.IbisDataSets" && !element.FullName.Contains("Abstract")).OrderBy(element => element.Name).ToList()) {
                // Every class in the IbisDataSets namespace whose full name lacks "Abstract" needs
                // a constructor taking one bool; an instance is created even when its key is
                // already present and is then dropped, so saved entries always win over new
                // defaults.
                IbisDataSetAbstract ibisDataSetAbstract = (IbisDataSetAbstract)Activator.CreateInstance(type, new object[] { true });
                // Example: type IbisDS003aLW gives key "DS003aLW"; the key is checked before Add,
                // so a reloaded entry with that key is kept.
                if(!IbisDictionary.ContainsKey(type.Name.Replace("Ibis", ""))) IbisDictionary.Add(type.Name.Replace("Ibis", ""), ibisDataSetAbstract);
            }
            // Add propertyChanged events to set IbisDataSetsActive-Property
            foreach (KeyValuePair<string, IbisDataSetAbstract> pair in IbisDictionary) {
                // Every change on a data set recounts IbisDataSetsActive.
                pair.Value.PropertyChanged += OnIbisDataSetPropertyChanged;
                // Category changes regroup the grid, and the handler restores the expander states
                // afterwards.
                pair.Value.Categories.CollectionChanged += OnIbisDataSetCategoriesCollectionChanged;
                pair.Value.LoadPredefinedFiles();
            }
            // Initialize IbisDataSetsActive-Property
            OnIbisDataSetPropertyChanged(null, null);

            // Logs the total number of entries after loading and adding defaults.
            Logger.Debug(string.Format(Properties.Resources.ERROR_IBIS_DATASET_COUNT, IbisDictionary.Count()));
        }

        /// <summary>
        /// When no template file exists, defaults are built and written first, so the following
        /// block reads them back from disk. If that write fails, the file check fails too and the
        /// in-memory defaults stay in IbisTemplates.
        /// </summary>
        private void InitializeIbisTemplates() {
            IbisTemplates = new ObservableCollection<IbisTemplate>();
            if(!File.Exists(ApplicationDataPath + Properties.Settings.Default.FileNameIbisTemplates)) InitializeIbisTemplatesDefault();
            if(File.Exists(ApplicationDataPath + Properties.Settings.Default.FileNameIbisTemplates)) {
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<IbisTemplate>));
                    using (FileStream stream = new FileStream(ApplicationDataPath + Properties.Settings.Default.FileNameIbisTemplates, FileMode.Open)) {
                        IbisTemplates = (ObservableCollection<IbisTemplate>)serializer.Deserialize(XmlReader.Create(stream));
                    }
                    Logger.Success(Properties.Resources.ERROR_IBIS_TEMPLATES_LOADED_OK);
                } catch (Exception e) {
                    Logger.Error(Properties.Resources.ERROR_IBIS_TEMPLATES_LOADED, e.Message);
                }
            }
        }

        /// <summary>
        /// Builds two default templates, one per data set type, each with one active data set whose
        /// fields hold "&lt;Date=...&gt;" texts, adds them to IbisTemplates and writes the file.
        /// </summary>
        private void InitializeIbisTemplatesDefault() {
            IbisDataSetAbstract ibis = new IbisDS003a(true) {
                Fields = {
                    [0] = { Value = "<Date=d. MMM yyyy>" },
                    [1] = { Value = "<Date=HH:mm> Uhr" }
                },
                IsActive = true
            };
            // The template name is the text shown in the templates grid.
            IbisTemplate template = new IbisTemplate("Datum (DS003a)");
            template.IbisDatasets.Add(ibis);
            IbisTemplates.Add(template);

            // The same variable is reused for the second template's data set, which sets five
            // fields and fifteen parameters.
            ibis = new IbisDS003aLW(true) {
                Fields = {
                    [0] = { Value = "<Date=HH:mm> Uhr" },
                    [1] = { Value = "<Date=d. MMMM yyyy>" },
                    [2] = { Value = "<Date=HH:mm> Uhr" },
                    [3] = { Value = "<Date=d. MMMM yyyy>" },
                    [4] = { Value = "<Date=dddd>" }
                },
                Parameter = {
                    [ 0] = { Value = "D" },
                    [ 1] = { Value = "5" },
                    [ 2] = { Value = "7" },
                    [ 3] = { Value = "A" },
                    [ 4] = { Value = "6" },
                    [ 5] = { Value = "8" },
                    [ 6] = { Value = "D" },
                    [ 7] = { Value = "5" },
                    [ 8] = { Value = "7" },
                    [ 9] = { Value = "A" },
                    [10] = { Value = "6" },
                    [11] = { Value = "8" },
                    [12] = { Value = "B" },
                    [13] = { Value = "6" },
                    [14] = { Value = "8" }
                },
                IsActive = true
            };
            template = new IbisTemplate("Datum (DS003aLW)");
            template.IbisDatasets.Add(ibis);
            IbisTemplates.Add(template);

            // Writing here gives InitializeIbisTemplates a file to read right after this returns.
            SerializeIbisTemplates();
        }

        /// <summary>
        /// The sender is given to the trigger base class, a static member, before any flow is
        /// loaded. A load failure is logged and leaves an empty collection.
        /// </summary>
        private void InitializeIbisFlows() {
            IbisFlows = new ObservableCollection<IbisFlow>();
            IbisFlowTriggerAbstract.IbisSender = IbisSender;

            if(File.Exists(ApplicationDataPath + Properties.Settings.Default.FileNameIbisFlows)) {
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<IbisFlow>));
                    using (FileStream stream = new FileStream(ApplicationDataPath + Properties.Settings.Default.FileNameIbisFlows, FileMode.Open)) {
                        IbisFlows = (ObservableCollection<IbisFlow>)serializer.Deserialize(XmlReader.Create(stream));
                    }
                    Logger.Success(Properties.Resources.ERROR_IBIS_FLOWS_LOADED_OK);
                } catch (Exception e) {
                    Logger.Error(Properties.Resources.ERROR_IBIS_FLOWS_LOADED, e.Message);
                }
            }

            // Flows loaded from the file get the IsActive handler here; flows created later get it
            // in OnAddFlowCommand.
            foreach (IbisFlow flow in IbisFlows) {
                flow.PropertyChanged += OnIbisFlowPropertyChanged;
            }
        }

        /// <summary>
        /// Loads saved ports and opens those marked Selected. Handlers are attached only after the
        /// open attempts, so those first state changes do not reach OnSerialPortExPropertyChanged,
        /// and successful opens are logged in the loop below instead.
        /// </summary>
        private void InitializeSerialPortCollection() {
            SerialPortCollection = new ObservableCollection<SerialPortEx>();
            if(File.Exists(ApplicationDataPath + Properties.Settings.Default.FileNamePortSettings)) {
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<SerialPortEx>));

                    using (FileStream stream = new FileStream(ApplicationDataPath + Properties.Settings.Default.FileNamePortSettings, FileMode.Open)) {
                        SerialPortCollection = (ObservableCollection<SerialPortEx>)serializer.Deserialize(XmlReader.Create(stream));
                    }
                    Logger.Success(Properties.Resources.ERROR_PORT_DATA_LOADED_OK);
                    foreach (SerialPortEx element in SerialPortCollection.Where(element => element.Selected)) {
                        // Ports not currently present stay closed here; the timer handler later
                        // gives them a Port and checks them.
                        element.Open(true);
                    }
                } catch (Exception e) {
                    Logger.Error(Properties.Resources.ERROR_PORT_DATA_LOADED, e.Message);
                }
            }
            // Runs also when loading failed, on whatever the collection then holds.
            foreach (SerialPortEx portEx in SerialPortCollection) {
                portEx.PropertyChanged += OnSerialPortExPropertyChanged;
                if(portEx.State == SerialPortStates.Open) Logger.Success(string.Format(Properties.Resources.ERROR_PORT_OPEN_OK, portEx.Name));
            }
        }

        /// <summary>
        /// Binds the grids and configures their default views. Sorting and filtering are done by
        /// these views, so collection order and view order differ only where a sort description is
        /// active.
        /// </summary>
        private void InitializeItemSources() {
            // Bind DataGrid Source
            IbisDataSetsDataGrid.ItemsSource = IbisDictionary;
            IbisTemplatesDataGrid.ItemsSource = IbisTemplates;
            IbisFlowsDataGrid.ItemsSource = IbisFlows;
            SerialPortDataGrid.ItemsSource = SerialPortCollection;
            LogDataGrid.ItemsSource = Logger.Data;

            // The dictionary view is grouped by Categories and sorted with active data sets first,
            // then by key.
            ICollectionView ibisDataSetSource = CollectionViewSource.GetDefaultView(IbisDataSetsDataGrid.ItemsSource);

            ibisDataSetSource.GroupDescriptions?.Add(new PropertyGroupDescription("Value.Categories"));
            ibisDataSetSource.SortDescriptions.Add(new SortDescription("Value.IsActive", ListSortDirection.Descending));
            ibisDataSetSource.SortDescriptions.Add(new SortDescription("Key", ListSortDirection.Ascending));
            // An entry passes when the filter is empty, its Name contains the filter, or else its
            // Content does, each case-insensitive; with filter "ds003" an entry named "DS003a"
            // passes on its name without Content being checked.
            ibisDataSetSource.Filter = item => {
                if(!string.IsNullOrEmpty(IbisDataSetListFilter)) {
                    if(((KeyValuePair<string, IbisDataSetAbstract>)item).Value.Name.IndexOf(IbisDataSetListFilter, StringComparison.OrdinalIgnoreCase) < 0)
                        return ((KeyValuePair<string, IbisDataSetAbstract>)item).Value.Content.IndexOf(IbisDataSetListFilter, StringComparison.OrdinalIgnoreCase) >= 0;
                }
                return true;
            };

            ICollectionView ibisTemplatesSource = CollectionViewSource.GetDefaultView(IbisTemplatesDataGrid.ItemsSource);

            // A template passes when the filter is empty or its Name contains the filter,
            // case-insensitive.
            ibisTemplatesSource.Filter = item => string.IsNullOrEmpty(IbisTemplatesListFilter) || !(((IbisTemplate)item).Name.IndexOf(IbisTemplatesListFilter, StringComparison.OrdinalIgnoreCase) < 0);
            // The name sort is left out once the user has reordered templates by drag and drop, so
            // the manual order stays visible.
            if(!Properties.Settings.Default.ManualSortedTemplates) ibisTemplatesSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            ICollectionView ibisFlowsSource = CollectionViewSource.GetDefaultView(IbisFlowsDataGrid.ItemsSource);

            // Same name filter for flows.
            ibisFlowsSource.Filter = item => string.IsNullOrEmpty(IbisFlowsListFilter) || !(((IbisFlow)item).Name.IndexOf(IbisFlowsListFilter, StringComparison.OrdinalIgnoreCase) < 0);
            // Same rule as for templates, using ManualSortedFlows.
            if(!Properties.Settings.Default.ManualSortedFlows) ibisFlowsSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            ICollectionView serialPortsSource = CollectionViewSource.GetDefaultView(SerialPortDataGrid.ItemsSource);

            // Ports are only sorted by name; they have no filter.
            if(!Properties.Settings.Default.ManualSortedSerialPorts) serialPortsSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // Unselect all by default
            IbisDataSetsDataGrid.UnselectAll();
            // Starting with nothing selected keeps the SelectionChanged handlers from sending a
            // template or activating a flow during start-up.
            IbisTemplatesDataGrid.UnselectAll();
            IbisFlowsDataGrid.UnselectAll();
            SerialPortDataGrid.UnselectAll();
            LogDataGrid.UnselectAll();
        }

        /// <summary>
        /// Converts the two QR bitmaps from the resources to PNG in memory and loads them into
        /// BitmapImages. BitmapCacheOption.OnLoad makes EndInit read the whole stream, so the
        /// MemoryStream can be disposed when the using block ends. A failure is logged and leaves
        /// that image empty.
        /// </summary>
        private void InitializeImages() {
            try {
                using (var memory = new MemoryStream()) {
                    Properties.Resources.ABOUT_PAYPAL_QR.Save(memory, ImageFormat.Png);
                    memory.Position = 0;

                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    PaypalImage.Source = bitmapImage;
                }
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_IMAGE_LOADED, e.Message);
            }

            // Same conversion for the second QR image, with its own error handling so one failure
            // does not stop the other.
            try {
                using (var memory = new MemoryStream()) {
                    Properties.Resources.ABOUT_BANK_QR.Save(memory, ImageFormat.Png);
                    memory.Position = 0;

                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    BankImage.Source = bitmapImage;
                }
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_IMAGE_LOADED, e.Message);
            }
        }

        /// <summary>
        /// Polls ports every 2000 ms to start with; Elapsed runs on a thread-pool thread, and the
        /// handler later switches the interval between 2000 and 10000 ms.
        /// </summary>
        private void InitializeTimer() {
            try {
                SerialPortObserver = new Timer(2000);
                SerialPortObserver.Elapsed += OnSerialPortObserverElapsed;
                SerialPortObserver.AutoReset = true;
                SerialPortObserver.Enabled = true;
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_PORT_OBSERVER_ERROR, e.Message);
            }
        }

        /// <summary>
        /// Called without await from OnWindowLoaded and returns there at the first await, so the
        /// hot keys are registered before this code continues after 250 ms. Exceptions are
        /// swallowed so a bad entry cannot end the window's start-up.
        /// </summary>
        private async void InitializeStartUpData() {
            await TaskEx.Delay(250);
            try {
                // Candidates are flows that are active or marked as start-up data. OrderBy on a
                // bool puts false first, so a start-up flow that is not active is chosen ahead of
                // one that is already active.
                IbisFlow ibisFlow = IbisFlows
                        .Where(element => element.IsActive || element.IsStartupData)
                        .OrderBy(element => element.IsActive)
                        .FirstOrDefault();
                if(ibisFlow != null) {
                    Logger.Info(string.Format(Properties.Resources.IBIS_STARTUP_DATA_FLOW_ACTIVATED, ibisFlow.Name));
                    IbisFlowActive = ibisFlow;
                    // Tab 2 is shown for a flow, tab 1 below for a template.
                    MainTabControl.SelectedIndex = 2;
                    return;
                }
            } catch { }

            try {
                // Templates are tried only when no flow matched, and only the first one marked as
                // start-up data is used.
                IbisTemplate ibisTemplate = IbisTemplates
                        .FirstOrDefault(element => element.IsStartupData);
                if(ibisTemplate != null) {
                    Logger.Info(string.Format(Properties.Resources.IBIS_STARTUP_DATA_TEMPLATE_ACTIVATED, ibisTemplate.Name));
                    IbisSender.Data = ibisTemplate;
                    MainTabControl.SelectedIndex = 1;
                    return;
                }
            } catch { }
        }

        /// <summary>
        /// Runs its body once: the flag is cleared and saved, and the last tab of MainTabControl is
        /// selected.
        /// </summary>
        private void InitializeUserDependedContent() {
            if(!Properties.Settings.Default.ApplicationFristStart) return;
            Properties.Settings.Default.ApplicationFristStart = false;
            Properties.Settings.Default.Save();
            MainTabControl.SelectedIndex = MainTabControl.Items.Count - 1;
        }

        /// <summary>
        /// Restores the expanded state of the grid's groups. The first StackPanel below the grid
        /// must hold one GroupItem per group, and each Expander's Tag names a settings property;
        /// tags that match no setting leave the expander as it is.
        /// </summary>
        private void InitializeIbisDataSetsDataGrid() {
            // restore states from settings
            foreach (var obj in ((StackPanel)GetDescendantByType(IbisDataSetsDataGrid, typeof(StackPanel))).Children) {
                Expander expander = (Expander)GetDescendantByType((GroupItem)obj, typeof(Expander));
                string key = expander.Tag.ToString();
                if(Properties.Settings.Default.Properties[key] != null) expander.IsExpanded = Convert.ToBoolean(Properties.Settings.Default[key]);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search for the first visual whose runtime type equals the given
        /// type exactly, so subclasses do not match. ApplyTemplate is called on each
        /// FrameworkElement first so children from its template exist, and null input gives null.
        /// </summary>
        public static Visual GetDescendantByType(Visual element, Type type) {
            if(element == null) return null;
            if(element.GetType() == type) return element;
            Visual foundElement = null;
            (element as FrameworkElement)?.ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++) {
                foundElement = GetDescendantByType(VisualTreeHelper.GetChild(element, i) as Visual, type);
                if(foundElement != null) break;
            }
            return foundElement;
        }

        /// <summary>
        /// Needs the main window's HwndSource, so it is called from OnWindowLoaded and not from the
        /// constructor. Each stored HotKey is handed to the host, and the host's events are logged.
        /// </summary>
        private void InitializeShortCuts() {
            hotKeys = new List<HotKey> {
                ShortcutsFormSend, // Hotkey 0
                ShortcutsFlowsStepActivate, // Hotkey 1
                ShortcutsFlowsStepForward, // Hotkey 2
                ShortcutsFlowsStepBackward, // Hotkey 3
                ShortcutsFlowsPause // Hotkey 4
            };
            hotKeyHost = new HotKeyHost((HwndSource)PresentationSource.FromVisual(Application.Current.MainWindow));
            hotKeyHost.HotKeyRegistered += (sender, e) => Logger.Success($@"Taskenkombination {e.HotKey.Name} ({e.HotKey}) registriert");
            hotKeyHost.HotKeyAlreadyRegistered += (sender, e) => Logger.Error($@"Taskenkombination {e.HotKey.Name} ({e.HotKey}) bereits registriert");
            hotKeyHost.HotKeyRemoved += (sender, e) => Logger.Success($@"Taskenkombination {e.HotKey.Name} ({e.HotKey}) entfernt");
            hotKeyHost.HotKeyPressed += HotKeyHost_HotKeyPressed;
            foreach (HotKey hotKey in hotKeys) {
                hotKeyHost.AddHotKey(hotKey);
            }
        }

        /// <summary>
        /// Dispatches on the hot key's Name and passes 1 or -1 to MoveFlowCommand to step forward
        /// or back; each command still runs only when its CanExecute allows it. The checks are
        /// independent ifs, so two shortcuts with the same Name would both fire.
        /// </summary>
        private void HotKeyHost_HotKeyPressed(object sender, HotKeyEventArgs e) {
            Logger.Info($@"Taskenkombination {e.HotKey.Name} ({e.HotKey}) erkannt");
            if(e.HotKey.Name == ShortcutsFormSend.Name && SendFormularCommand.CanExecute(null)) SendFormularCommand.Execute(null);
            if(e.HotKey.Name == ShortcutsFlowsStepActivate.Name && ActivateFlowCommand.CanExecute(null)) ActivateFlowCommand.Execute(null);
            if(e.HotKey.Name == ShortcutsFlowsStepForward.Name && MoveFlowCommand.CanExecute(1)) MoveFlowCommand.Execute(1);
            if(e.HotKey.Name == ShortcutsFlowsStepBackward.Name && MoveFlowCommand.CanExecute(-1)) MoveFlowCommand.Execute(-1);
            if(e.HotKey.Name == ShortcutsFlowsPause.Name && PauseFlowCommand.CanExecute(null)) PauseFlowCommand.Execute(null);
        }

        #endregion
        #region Private Methods (Serialize/Deserialize)

        /// <summary>
        /// Writes the whole dictionary over the settings file; a failure is logged rather than
        /// thrown.
        /// </summary>
        private void SerializeIbisDictionary() {
            XmlSerializer serializer = new XmlSerializer(typeof(SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract>));
            try {
                using (XmlWriter writer = XmlWriter.Create(ApplicationDataPath + Properties.Settings.Default.FileNameIbisSettings)) {
                    serializer.Serialize(writer, IbisDictionary);
                }
                Logger.Success(Properties.Resources.ERROR_IBIS_DATA_SAVED_OK);
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_IBIS_DATA_SAVED, e.Message);
            }
        }

        /// <summary>
        /// Called after every template change so the file always matches the collection.
        /// </summary>
        private void SerializeIbisTemplates() {
            XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<IbisTemplate>));
            try {
                using (XmlWriter writer = XmlWriter.Create(ApplicationDataPath + Properties.Settings.Default.FileNameIbisTemplates)) {
                    serializer.Serialize(writer, IbisTemplates);
                }
                Logger.Success(Properties.Resources.ERROR_TEMPLATES_SAVED_OK);
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_TEMPLATES_SAVED, e.Message);
            }
        }

        /// <summary>
        /// Called after every flow or step change and again on closing.
        /// </summary>
        private void SerializeIbisFlows() {
            XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<IbisFlow>));
            try {
                using (XmlWriter writer = XmlWriter.Create(ApplicationDataPath + Properties.Settings.Default.FileNameIbisFlows)) {
                    serializer.Serialize(writer, IbisFlows);
                }
                Logger.Success(Properties.Resources.ERROR_FLOWS_SAVED_OK);
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_FLOWS_SAVED, e.Message);
            }
        }

        /// <summary>
        /// Saves port settings including each port's Selected flag, which the next start uses to
        /// reopen ports.
        /// </summary>
        private void SerializeSerialPortCollection() {
            XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<SerialPortEx>));
            try {
                using (XmlWriter writer = XmlWriter.Create(ApplicationDataPath + Properties.Settings.Default.FileNamePortSettings)) {
                    serializer.Serialize(writer, SerialPortCollection);
                }
                Logger.Success(Properties.Resources.ERROR_PORT_DATA_SAVED_OK);
            } catch (Exception e) {
                Logger.Error(Properties.Resources.ERROR_PORT_DATA_SAVED, e.Message);
            }
        }

        #endregion
        #region Static Methods

        /// <summary>
        /// Stops and disposes the static port timer; InitializeTimer must have created it before
        /// this is called.
        /// </summary>
        public static void Dispose() {
            SerialPortObserver.Stop();
            SerialPortObserver.Dispose();
        }

        #endregion
        #region Private Methods (Commands)

        /// <summary>
        /// Enabled as soon as the constructor has completed.
        /// </summary>
        private bool CanSendFormularCommand(object parameter) {
            return IsCoreInitialized;
        }

        /// <summary>
        /// Builds an unnamed template from Clone() of every active data set, so the sender receives
        /// its own objects rather than the dictionary's. With no active data set an empty template
        /// is still sent.
        /// </summary>
        private void OnSendFormularCommand() {
            var result = IbisDictionary.Where(element => element.Value.IsActive);
            IbisTemplate ibisTemplate = new IbisTemplate();
            foreach (var pair in result) {
                ibisTemplate.IbisDatasets.Add(pair.Value.Clone() as IbisDataSetAbstract);
            }
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Sende Formular..."); }));
            IbisSender.Data = ibisTemplate;
        }

        /// <summary>
        /// Unlike the template and flow commands, this works on the dictionary's own data sets:
        /// each active one is refreshed and appended to its predefined file. Nothing happens when
        /// none is active.
        /// </summary>
        private void OnAddPredefinedCommand() {
            IEnumerable<KeyValuePair<string, IbisDataSetAbstract>> result = IbisDictionary.Where(element => element.Value.IsActive);
            if(result.Count() == 0) return;

            foreach (KeyValuePair<string, IbisDataSetAbstract> pair in result) {
                IbisDataSetAbstract ibisDataSet = pair.Value;
                ibisDataSet.Refresh();
                ibisDataSet.AddToPredefinedFile();
            }
            FormularActionComboBox.IsDropDownOpen = false;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Füge vordefinierte Angaben hinzu..."); }));
        }

        /// <summary>
        /// Saves the active data sets as clones under the name typed in AddTemplateTextBox. If a
        /// template with that exact name exists, its data sets are replaced; otherwise a new
        /// template is added, and an empty name is accepted like any other.
        /// </summary>
        private void OnAddTemplateCommand() {
            IEnumerable<KeyValuePair<string, IbisDataSetAbstract>> result = IbisDictionary.Where(element => element.Value.IsActive);
            if(result.Count() == 0) return;
            IbisTemplate template = new IbisTemplate(AddTemplateTextBox.Text);
            foreach (KeyValuePair<string, IbisDataSetAbstract> pair in result) {
                template.IbisDatasets.Add(pair.Value.Clone() as IbisDataSetAbstract);
            }
            if(IbisTemplates.Count(element => element.Name == template.Name) > 0) {
                IbisTemplates.First(element => element.Name == template.Name).IbisDatasets = template.IbisDatasets;
            } else IbisTemplates.Add(template);
            SerializeIbisTemplates();
            FormularActionComboBox.IsDropDownOpen = false;
            AddTemplateTextBox.Text = "";
            Dispatcher.BeginInvoke(new Action(() => { Logger.Success(string.Format(Properties.Resources.SETTINGS_FORM_TEMPLATES_SAVED, template.Name)); }));
        }

        /// <summary>
        /// Creates a step from the active data sets and the trigger type picked in
        /// FlowTriggerComboBox, which must be a type with a parameterless constructor. The step
        /// goes into the flow named in AddFlowComboBox, or into a new flow of that name.
        /// </summary>
        private void OnAddFlowCommand() {
            IEnumerable<KeyValuePair<string, IbisDataSetAbstract>> result = IbisDictionary.Where(element => element.Value.IsActive);
            if(!result.Any()) return;
            IbisTemplate template = new IbisTemplate();
            foreach (KeyValuePair<string, IbisDataSetAbstract> pair in result) {
                template.IbisDatasets.Add(pair.Value.Clone() as IbisDataSetAbstract);
            }
            IbisFlowTriggerAbstract trigger = (IbisFlowTriggerAbstract)Activator.CreateInstance(FlowTriggerComboBox.SelectedItem as Type);
            trigger.Name = AddFlowStepTextBox.Text;
            trigger.Template = template;

            IbisFlowTimeSpanTrigger timeSpanTrigger = trigger as IbisFlowTimeSpanTrigger;
            if(timeSpanTrigger != null) {
                // A text that does not parse leaves 0 seconds.
                int.TryParse(AddFlowTimeTriggerTextBox.Text, out int seconds);
                timeSpanTrigger.Seconds = seconds;
            }

            IbisFlowLocationTrigger locationTrigger = trigger as IbisFlowLocationTrigger;
            if(locationTrigger != null) {
                // Dots are turned into commas and parsed as de-DE, so "48.137" and "48,137" both
                // give 48.137; text that does not parse leaves 0.
                double.TryParse(AddFlowLatitudeTextBox.Text.Replace('.', ','), NumberStyles.Float, new CultureInfo("de-DE"), out double latitude);
                double.TryParse(AddFlowLongitudeTextBox.Text.Replace('.', ','), NumberStyles.Float, new CultureInfo("de-DE"), out double longitude);
                double.TryParse(AddFlowRadiusTextBox.Text.Replace('.', ','), NumberStyles.Float, new CultureInfo("de-DE"), out double radius);

                locationTrigger.Latitude = latitude;
                locationTrigger.Longitude = longitude;
                locationTrigger.Radius = radius;
            }

            // A new flow gets the IsActive handler here, since InitializeIbisFlows only wired the
            // flows that were loaded.
            if(IbisFlows.Count(element => element.Name == AddFlowComboBox.Text) > 0) {
                IbisFlows.First(element => element.Name == AddFlowComboBox.Text).IbisFlowTriggers.Add(trigger);
            } else {
                IbisFlow flow = new IbisFlow(AddFlowComboBox.Text, trigger);
                flow.PropertyChanged += OnIbisFlowPropertyChanged;
                IbisFlows.Add(flow);
            }
            SerializeIbisFlows();
            FormularActionComboBox.IsDropDownOpen = false;
            AddFlowStepTextBox.Text = "";
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Füge Ablauf hinzu..."); }));
        }

        /// <summary>
        /// Toggles IsActive of the data set in the clicked row; any other parameter is ignored.
        /// </summary>
        private static void OnSelectIbisDataSetCommand(object parameter) {
            if(parameter is KeyValuePair<string, IbisDataSetAbstract>) {
                KeyValuePair<string, IbisDataSetAbstract> pair = (KeyValuePair<string, IbisDataSetAbstract>)parameter;
                pair.Value.IsActive = !pair.Value.IsActive;
            }
        }

        /// <summary>
        /// Toggles whether a port is used for sending; a non-port parameter is ignored.
        /// </summary>
        private static void OnSelectSerialPortCommand(object parameter) {
            SerialPortEx port = parameter as SerialPortEx;
            if(port == null) return;
            port.Selected = !port.Selected;
        }

        /// <summary>
        /// Keeps at most one start-up item across templates and flows: the passed item keeps the
        /// IsStartupData value it already has, and every other template and flow is cleared. Both
        /// files are saved because either kind may have changed.
        /// </summary>
        private void OnSelectIbisStartupDataCommand(object param) {
            foreach (IbisTemplate template in IbisTemplates) {
                template.IsStartupData = param is IbisTemplate && template.Equals(param) && template.IsStartupData;
            }
            foreach (IbisFlow flow in IbisFlows) {
                flow.IsStartupData = param is IbisFlow && flow.Equals(param) && flow.IsStartupData;
            }
            SerializeIbisTemplates();
            SerializeIbisFlows();

        }

        /// <summary>
        /// Enabled as soon as the constructor has completed.
        /// </summary>
        private bool CanSendTemplateCommand(object param) {
            return IsCoreInitialized;
        }

        /// <summary>
        /// Only an IbisTemplate parameter is sent; the log entry is written either way.
        /// </summary>
        private void OnSendTemplateCommand(object param) {
            IbisTemplate template = param as IbisTemplate;
            if(template != null) IbisSender.Data = template;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Sende Vorlage..."); }));
        }

        /// <summary>
        /// Toggles editing of the first column in the selected row: a running edit is cancelled,
        /// otherwise one starts; nothing happens without a selection.
        /// </summary>
        private void OnRenameTemplateCommand(object param) {
            if(IbisTemplatesDataGrid.SelectedIndex == -1) return;
            if(((IEditableCollectionView)IbisTemplatesDataGrid.Items).IsEditingItem) {
                IbisTemplatesDataGrid.CancelEdit();
            } else {
                IbisTemplatesDataGrid.CurrentCell = new DataGridCellInfo(IbisTemplatesDataGrid.Items[IbisTemplatesDataGrid.SelectedIndex], IbisTemplatesDataGrid.Columns[0]);
                IbisTemplatesDataGrid.BeginEdit();
            }
        }

        /// <summary>
        /// Removes the template after a Yes in the dialog. Manual sorting is switched off once the
        /// list is empty (true &amp;= false gives false), so name sorting comes back on the next
        /// start.
        /// </summary>
        private void OnDeleteTemplateCommand(object param) {
            IbisTemplate template = param as IbisTemplate;
            if(template == null) return;
            if(MessageBox.Show(Properties.Resources.MESSAGES_TEMPLATES_DELETE, Properties.Resources.MESSAGES_TEMPLATES_DELETE_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes) {
                IbisTemplates.Remove(template);
                Properties.Settings.Default.ManualSortedTemplates &= IbisTemplates.Count > 0;
                Properties.Settings.Default.Save();
                SerializeIbisTemplates();
                Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Lösche Vorlage..."); }));
            }
        }

        /// <summary>
        /// Enabled as soon as the constructor has completed.
        /// </summary>
        private bool CanActivateFlowCommand(object param) {
            return IsCoreInitialized;
        }

        /// <summary>
        /// Run, pause, move, cancel and paste work only while a flow is active.
        /// </summary>
        private bool CanHandleActiveFlowCommand(object param) {
            return IbisFlowActive != null;
        }

        /// <summary>
        /// Only an IbisFlow parameter changes the active flow; the setter cancels the previous one.
        /// </summary>
        private void OnActivateFlowCommand(object param) {
            IbisFlow ibisFlow = param as IbisFlow;
            if(ibisFlow != null) IbisFlowActive = ibisFlow;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Aktiviere Ablauf..."); }));
        }

        /// <summary>
        /// Same edit toggle as for templates, on the flows grid.
        /// </summary>
        private void OnRenameFlowCommand(object param) {
            if(IbisFlowsDataGrid.SelectedIndex == -1) return;
            if(((IEditableCollectionView)IbisFlowsDataGrid.Items).IsEditingItem) {
                IbisFlowsDataGrid.CancelEdit();
            } else {
                IbisFlowsDataGrid.CurrentCell = new DataGridCellInfo(IbisFlowsDataGrid.Items[IbisFlowsDataGrid.SelectedIndex], IbisFlowsDataGrid.Columns[0]);
                IbisFlowsDataGrid.BeginEdit();
            }
        }

        /// <summary>
        /// Starts the active flow by setting IsRunning; with no active flow only the log entry is
        /// written.
        /// </summary>
        private void OnRunFlowCommand() {
            if(ibisFlowActive != null) IbisFlowActive.IsRunning = true;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Starte aktuellen Ablauf..."); }));
        }

        /// <summary>
        /// Pauses through StopFlow(true), the same call OnClosing makes for every flow.
        /// </summary>
        private void OnPauseFlowCommand() {
            if(ibisFlowActive != null) IbisFlowActive.StopFlow(true);
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Pausiere aktuellen Ablauf..."); }));
        }

        /// <summary>
        /// The parameter is read through its text: 1 moves forward, -1 moves back, and any other
        /// number is a step index, so "3" moves to step 3 and text that does not parse gives
        /// MoveToIndex(0).
        /// </summary>
        private void OnMoveFlowCommand(object parameter) {
            if(IbisFlowActive == null) return;
            int.TryParse(parameter.ToString(), out int step);
            switch (step) {
                case -1:
                IbisFlowActive.MoveBackward();
                break;
                case 1:
                IbisFlowActive.MoveForward();
                break;
                default:
                IbisFlowActive.MoveToIndex(step);
                break;
            }
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug($@"Wähle {(step == 1 ? @"nächsten" : @"vorherigen")} Schritt im aktuellen Ablauf..."); }));
        }

        /// <summary>
        /// Clears the grid selection first, then drops the active flow, which cancels it in the
        /// setter, and empties the sender's data.
        /// </summary>
        private void OnCancelFlowCommand() {
            IbisFlowsDataGrid.UnselectAll();
            IbisFlowActive = null;
            IbisSender.Data = null;
        }

        /// <summary>
        /// Removes the flow after a Yes in the dialog and switches manual sorting off once no flow
        /// is left, as for templates.
        /// </summary>
        private void OnDeleteFlowCommand(object param) {
            IbisFlow flow = param as IbisFlow;
            if(flow == null) return;
            if(MessageBox.Show(Properties.Resources.MESSAGES_FLOWS_DELETE, Properties.Resources.MESSAGES_FLOWS_DELETE_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes) {
                IbisFlows.Remove(flow);
                Properties.Settings.Default.ManualSortedFlows &= IbisFlows.Count > 0;
                Properties.Settings.Default.Save();
                SerializeIbisFlows();
                Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Lösche Ablauf..."); }));
            }
        }

        /// <summary>
        /// Enabled as soon as the constructor has completed.
        /// </summary>
        private bool CanSendFlowsStepCommand(object param) {
            return IsCoreInitialized;
        }

        /// <summary>
        /// Sends the template stored in the step without changing the flow's position.
        /// </summary>
        private void OnSendFlowsStepCommand(object param) {
            IbisFlowTriggerAbstract step = param as IbisFlowTriggerAbstract;
            if(step != null) IbisSender.Data = step.Template;
            FlowStepsActionComboBox.IsDropDownOpen = false;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Sende einen Schritt eines Ablaufs..."); }));
        }

        /// <summary>
        /// Same edit toggle as for templates, on the steps of the active flow.
        /// </summary>
        private void OnRenameFlowsStepCommand(object param) {
            if(FlowActiveDataGrid.SelectedIndex == -1) return;
            if(((IEditableCollectionView)FlowActiveDataGrid.Items).IsEditingItem) {
                FlowActiveDataGrid.CancelEdit();
            } else {
                FlowActiveDataGrid.CurrentCell = new DataGridCellInfo(FlowActiveDataGrid.Items[FlowActiveDataGrid.SelectedIndex], FlowActiveDataGrid.Columns[0]);
                FlowActiveDataGrid.BeginEdit();
            }
        }

        /// <summary>
        /// Stores a clone, so later edits to the step do not change what is pasted.
        /// </summary>
        private void OnCopyFlowsStepCommand(object param) {
            IbisFlowTriggerAbstract step = param as IbisFlowTriggerAbstract;
            if(step == null) return;
            IbisFlowTriggerCopy = step.Clone() as IbisFlowTriggerAbstract;
            FlowStepsActionComboBox.IsDropDownOpen = false;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Kopere einen Schritt eines Ablaufs..."); }));
        }

        /// <summary>
        /// CanHandleActiveFlowCommand guarantees an active flow. Each paste adds a new clone, so
        /// pasting twice gives two separate steps.
        /// </summary>
        private void OnPasteFlowsStepCommand(object param) {
            if(IbisFlowTriggerCopy == null) return;
            IbisFlowActive.IbisFlowTriggers.Add(IbisFlowTriggerCopy.Clone() as IbisFlowTriggerAbstract);
            SerializeIbisFlows();
            FlowStepsActionComboBox.IsDropDownOpen = false;
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Einfügen eines Schrittes eines Ablaufs..."); }));
        }

        /// <summary>
        /// Removes the step from the active flow after a Yes in the dialog and saves.
        /// </summary>
        private void OnDeleteFlowsStepCommand(object param) {
            IbisFlowTriggerAbstract step = param as IbisFlowTriggerAbstract;
            if(step == null) return;
            if(MessageBox.Show(Properties.Resources.MESSAGES_FLOWS_STEP_DELETE, Properties.Resources.MESSAGES_FLOWS_STEP_DELETE_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes) {
                IbisFlowActive.IbisFlowTriggers.Remove(step);
                SerializeIbisFlows();
                FlowStepsActionComboBox.IsDropDownOpen = false;
                Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Lösche einen Schritt eines Ablaufs..."); }));
            }
        }

        /// <summary>
        /// Only changes and saves the window settings: full screen means no resizing, maximized and
        /// no border; leaving it restores a normal resizable window with a single border.
        /// </summary>
        public static void OnChangeFullscreenCommand() {
            Properties.Settings.Default.MainWindowFullScreen = !Properties.Settings.Default.MainWindowFullScreen;
            if(Properties.Settings.Default.MainWindowFullScreen) {
                Properties.Settings.Default.MainWindowResizeMode = ResizeMode.NoResize;
                Properties.Settings.Default.MainWindowState = WindowState.Maximized;
                Properties.Settings.Default.MainWindowStyle = WindowStyle.None;
            } else {
                Properties.Settings.Default.MainWindowResizeMode = ResizeMode.CanResize;
                Properties.Settings.Default.MainWindowState = WindowState.Normal;
                Properties.Settings.Default.MainWindowStyle = WindowStyle.SingleBorderWindow;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The new value still passes OnCoerceScaleValue, so it never goes below 0.1.
        /// </summary>
        public void OnChangeScaleViewCommand(double step) {
            ScaleValue += step;
        }

        #endregion
        #region Private Methods (EventHandler)

        /// <summary>
        /// Start-up data and hot keys need a loaded window with a handle, so they run here and not
        /// in the constructor.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e) {
            InitializeStartUpData();
            InitializeShortCuts();
        }

        /// <summary>
        /// Saves dictionary, flows and ports; templates are saved on each change and are not
        /// written here. Ports are deselected only after their file is written, so the saved
        /// Selected flags bring them back next start. Flows and sending are then stopped, and
        /// Environment.Exit ends the process at once.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e) {
            SerializeIbisDictionary();
            SerializeIbisFlows();
            SerializeSerialPortCollection();
            Logger.Info(Properties.Resources.LOG_TERMINATE);
            foreach (SerialPortEx port in SerialPortCollection) {
                port.Selected = false;
            }
            foreach (IbisFlow ibisFlow in IbisFlows) {
                ibisFlow.StopFlow(true);
            }
            IbisSender.Data = null;
            IbisSender.SendContinuous = false;
            SerialPortObserver.Enabled = false;
            Environment.Exit(0);
        }

        /// <summary>
        /// Top and Left are stored only in the Normal state, so a maximized or minimized position
        /// does not overwrite the restore position; the state itself is always stored.
        /// </summary>
        private void OnLocationChanged(object sender, EventArgs e) {
            // Verschieben der Form
            Window window = sender as Window;
            if(window.WindowState == WindowState.Normal) {
                Properties.Settings.Default.MainWindowTop = window.Top;
                Properties.Settings.Default.MainWindowLeft = window.Left;
            }
            Properties.Settings.Default.MainWindowState = window.WindowState;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Position and size are stored only in the Normal state, for the same reason as in
        /// OnLocationChanged.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e) {
            // Ändern der Fenstergröße
            Window window = sender as Window;
            if(window.WindowState == WindowState.Normal) {
                Properties.Settings.Default.MainWindowTop = window.Top;
                Properties.Settings.Default.MainWindowLeft = window.Left;
                Properties.Settings.Default.MainWindowWidth = window.Width;
                Properties.Settings.Default.MainWindowHeight = window.Height;
            }
            Properties.Settings.Default.MainWindowState = window.WindowState;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The point is taken relative to the window (null) so the move handler compares in the
        /// same coordinates.
        /// </summary>
        private void OnDataGridPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Drag & Drop
            _mouseEventStartPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a drag once the mouse moves beyond the system drag distance on either axis while
        /// the left button is held. DoDragDrop returns only when the drop has ended, and
        /// _mouseEventIsDrag blocks further drags from the moves in between.
        /// </summary>
        private void OnDataGridPreviewMouseMove(object sender, MouseEventArgs e) {
            if(_mouseEventIsDrag) return;
            if(e.LeftButton != MouseButtonState.Pressed) return;

            ListBoxItem listBoxItem = sender as ListBoxItem;
            if(listBoxItem == null) return;

            Point mousePos = e.GetPosition(null);
            if(Math.Abs(mousePos.X - _mouseEventStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(mousePos.Y - _mouseEventStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance) {
                _mouseEventIsDrag = true;
                listBoxItem.IsSelected = true;
                DragDrop.DoDragDrop(listBoxItem, listBoxItem.DataContext, DragDropEffects.Move);
                _mouseEventIsDrag = false;
            }
        }

        /// <summary>
        /// The sort is cleared and manual sorting saved before moving, so the grid's view order
        /// matches the collection order that OnDataGridItemDropHelper indexes into.
        /// </summary>
        private void OnIbisTemplatesDataGridItemDrop(object sender, DragEventArgs e) {
            IbisTemplate droppedData = e.Data.GetData(typeof(IbisTemplate)) as IbisTemplate;
            IbisTemplate target = ((DataGridRow)sender).DataContext as IbisTemplate;

            CollectionViewSource.GetDefaultView(IbisTemplatesDataGrid.ItemsSource).SortDescriptions.Clear();
            Properties.Settings.Default.ManualSortedTemplates = true;
            Properties.Settings.Default.Save();
            if(!OnDataGridItemDropHelper(IbisTemplatesDataGrid, IbisTemplates, droppedData, target)) return;
            SerializeIbisTemplates();
        }

        /// <summary>
        /// Same procedure for flows, using ManualSortedFlows.
        /// </summary>
        private void OnIbisFlowsDataGridItemDrop(object sender, DragEventArgs e) {
            IbisFlow droppedData = e.Data.GetData(typeof(IbisFlow)) as IbisFlow;
            IbisFlow target = ((DataGridRow)sender).DataContext as IbisFlow;

            CollectionViewSource.GetDefaultView(IbisFlowsDataGrid.ItemsSource).SortDescriptions.Clear();
            Properties.Settings.Default.ManualSortedFlows = true;
            Properties.Settings.Default.Save();
            if(!OnDataGridItemDropHelper(IbisFlowsDataGrid, IbisFlows, droppedData, target)) return;
            SerializeIbisFlows();
        }

        /// <summary>
        /// The dragged step is stored under its concrete trigger type, so each known trigger type
        /// is tried until one matches. The steps grid keeps no sort descriptions, so none are
        /// cleared here.
        /// </summary>
        private void OnFlowActiveDataGridItemDrop(object sender, DragEventArgs e) {
            List<Type> types = IbisFlow.GetTriggerTypeList();
            IbisFlowTriggerAbstract droppedData = null;
            for (int i = 0; i < types.Count && droppedData == null; i++) {
                droppedData = e.Data.GetData(types[i]) as IbisFlowTriggerAbstract;
            }
            IbisFlowTriggerAbstract target = ((DataGridRow)sender).DataContext as IbisFlowTriggerAbstract;

            if(!OnDataGridItemDropHelper(FlowActiveDataGrid, IbisFlowActive.IbisFlowTriggers, droppedData, target)) return;
            SerializeIbisFlows();
        }

        /// <summary>
        /// Same procedure for serial ports, using ManualSortedSerialPorts.
        /// </summary>
        private void OnSerialPortsDataGridItemDrop(object sender, DragEventArgs e) {
            SerialPortEx droppedData = e.Data.GetData(typeof(SerialPortEx)) as SerialPortEx;
            SerialPortEx target = ((DataGridRow)sender).DataContext as SerialPortEx;

            CollectionViewSource.GetDefaultView(SerialPortDataGrid.ItemsSource).SortDescriptions.Clear();
            Properties.Settings.Default.ManualSortedSerialPorts = true;
            Properties.Settings.Default.Save();
            if(!OnDataGridItemDropHelper(SerialPortDataGrid, SerialPortCollection, droppedData, target)) return;
            SerializeSerialPortCollection();
        }

        /// <summary>
        /// Positions are read from the grid's Items and used as collection indices, so both orders
        /// must agree. Moving down inserts after the target and removes the old slot: [A,B,C,D]
        /// with A onto C becomes [A,B,C,A,D], then [B,C,A,D]. Moving up inserts at the target and
        /// removes the shifted old slot: D onto B becomes [A,D,B,C,D], then [A,D,B,C]. Dropping an
        /// item on itself leaves the order unchanged, and true is returned whenever both items
        /// exist.
        /// </summary>
        private bool OnDataGridItemDropHelper<T>(ItemsControl dataGrid, ObservableCollection<T> collection, T droppedItem, T targetItem) {
            if(droppedItem == null || targetItem == null) return false;
            int droppedIndex = dataGrid.Items.IndexOf(droppedItem);
            int targetIndex = dataGrid.Items.IndexOf(targetItem);
            if(droppedIndex < targetIndex) {
                collection.Insert(targetIndex + 1, droppedItem);
                collection.RemoveAt(droppedIndex);
            } else if(collection.Count > droppedIndex) {
                collection.Insert(targetIndex, droppedItem);
                collection.RemoveAt(droppedIndex + 1);
            }
            return true;
        }

        /// <summary>
        /// The Expander's Tag names a settings property; the state is saved only when such a
        /// property exists, matching the restore in InitializeIbisDataSetsDataGrid.
        /// </summary>
        private void OnExpanderChanged(object sender, RoutedEventArgs e) {
            Expander expander = sender as Expander;
            if(string.IsNullOrEmpty(expander.Tag.ToString())) return;
            string key = expander.Tag.ToString();
            if(Properties.Settings.Default.Properties[key] != null) {
                Properties.Settings.Default[key] = expander.IsExpanded;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Opens the element's Tag through Process.Start; mouse events act only while the left
        /// button is pressed, other events always act. A failure to start is logged.
        /// </summary>
        private void OnLinkClicked(object sender, EventArgs e) {
            MouseButtonEventArgs mouseEvent = e as MouseButtonEventArgs;
            if(mouseEvent != null && mouseEvent.LeftButton != MouseButtonState.Pressed) return;

            FrameworkElement element = sender as FrameworkElement;
            if(element == null) return;
            if(string.IsNullOrEmpty(element.Tag.ToString())) return;
            try {
                Process.Start(element.Tag.ToString());
            } catch (Exception exception) {
                Logger.Error(Properties.Resources.ERROR_LINK_PERFORM, exception.Message);
            }
        }

        /// <summary>
        /// Switches a grid between two layouts at the width in its Tag, parsed as de-DE. Wider than
        /// that, children stay side by side; at or below it, they span both columns and move to the
        /// rows named in their Tags. The windowState check skips the work until the width crosses
        /// the threshold. The field belongs to the window, not to each grid.
        /// </summary>
        private void OnGridSizeChanged(object sender, SizeChangedEventArgs e) {
            // Responsive Grid
            Grid grid = sender as Grid;

            // A Tag that does not parse gives 0, so any positive width counts as wide.
            double.TryParse(grid.Tag.ToString(), NumberStyles.Float, new CultureInfo("de-DE"), out double gridTagWidth);

            if(grid.ActualWidth > gridTagWidth && windowState == WindowResizingState.OverMinimumAndHandled) {
                return;
            }
            if(grid.ActualWidth <= gridTagWidth && windowState == WindowResizingState.BelowMinimumAndHandled) {
                return;
            }

            // Children tagged "ColumnSpan" keep their span. Narrow: every other child spans 2
            // columns. Wide: only those in column 0 go back to a span of 1.
            foreach (FrameworkElement element in grid.Children) {
                if(element.Tag == null || element.Tag.ToString() != "ColumnSpan") {
                    if(grid.ActualWidth <= gridTagWidth || (int)element.GetValue(Grid.ColumnProperty) <= 0)
                        element.SetValue(Grid.ColumnSpanProperty, grid.ActualWidth > gridTagWidth ? 1 : 2);
                }
            }
            // Swaps a child's Row with the number in its Tag, so each switch undoes the previous
            // one: Tag "3" in row 0 goes to row 3 with Tag 0 and column 0 when narrowing, and back
            // to row 0 with Tag 3 and column 1 when widening.
            foreach (FrameworkElement element in grid.Children) {
                if(element.Tag != null && element.Tag.ToString() != "ColumnSpan") {
                    int.TryParse(element.Tag.ToString(), out int rowProperty);
                    element.SetValue(Grid.TagProperty, element.GetValue(Grid.RowProperty));
                    element.SetValue(Grid.RowProperty, rowProperty);
                    element.SetValue(Grid.ColumnProperty, grid.ActualWidth > gridTagWidth ? 1 : 0);
                }
            }


            // Records which layout is now applied, for the early returns above.
            windowState = grid.ActualWidth > gridTagWidth ? WindowResizingState.OverMinimumAndHandled : WindowResizingState.BelowMinimumAndHandled;
        }

        /// <summary>
        /// With TemplatesEasySend on, selecting a template sends it at once.
        /// </summary>
        private void OnIbisTemplatesDataGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(Properties.Settings.Default.TemplatesEasySend) if(CanSendTemplateCommand(null)) OnSendTemplateCommand(((DataGrid)sender).SelectedItem);
        }

        /// <summary>
        /// Loads a template into the form: for each of its data sets, the dictionary entry with the
        /// same Name is activated and takes FieldsCount, Fields and Parameter from a clone. Other
        /// entries keep their state. The form tab (index 0) is then shown. Double clicks whose
        /// source is a Border are ignored.
        /// </summary>
        private void OnIbisTemplatesDataGridDoubleClick(object sender, MouseButtonEventArgs e) {
            DataGrid dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(e?.OriginalSource is Border) return;
            IbisTemplate template = dataGrid.SelectedItem as IbisTemplate;
            if(template == null) return;
            foreach (IbisDataSetAbstract templateDataSet in template.IbisDatasets) {
                IbisDataSetAbstract ibis = templateDataSet.Clone() as IbisDataSetAbstract;
                IbisDictionary[templateDataSet.Name].IsActive = true;
                IbisDictionary[templateDataSet.Name].FieldsCount = ibis.FieldsCount;
                IbisDictionary[templateDataSet.Name].Fields = ibis.Fields;
                IbisDictionary[templateDataSet.Name].Parameter = ibis.Parameter;
            }
            MainTabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// CellEditEnding comes before the edit is committed to the template, so the templates are
        /// saved afterwards, through the dispatcher.
        /// </summary>
        private void OnIbisTemplatesDataGridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
            // The log entry and the save both run later through the dispatcher.
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Vorlage umbenannt"); SerializeIbisTemplates(); }));
        }

        /// <summary>
        /// Double-clicking a flow activates it; clicks whose source is a Border are ignored.
        /// </summary>
        private void OnIbisFlowsDataGridDoubleClick(object sender, MouseButtonEventArgs e) {
            if(e?.OriginalSource is Border) return;
            DataGrid dataGrid = sender as DataGrid;
            if(dataGrid != null) OnActivateFlowCommand(dataGrid.SelectedItem);
        }

        /// <summary>
        /// Uses the same TemplatesEasySend setting as templates: selecting a flow activates it at
        /// once.
        /// </summary>
        private void OnIbisFlowsDataGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(Properties.Settings.Default.TemplatesEasySend) if(CanActivateFlowCommand(null)) OnActivateFlowCommand(((DataGrid)sender).SelectedItem);
        }

        /// <summary>
        /// Logs through the dispatcher and saves the flows directly in the handler.
        /// </summary>
        private void OnIbisFlowsDataGridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Ablauf umbenannt"); }));
            SerializeIbisFlows();
        }

        /// <summary>
        /// The flows file is written on each checkbox click in the flows grid.
        /// </summary>
        private void OnIbisFlowsDataGridCheckBoxClick(object sender, RoutedEventArgs e) {
            // save on every change
            SerializeIbisFlows();
        }

        /// <summary>
        /// Loads the step's template into the form the same way the template double-click does,
        /// closes the step action drop-down and shows the form tab.
        /// </summary>
        private void OnFlowActiveDataGridDoubleClick(object sender, MouseButtonEventArgs e) {
            DataGrid dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(e?.OriginalSource is Border) return;

            IbisFlowTriggerAbstract step = dataGrid.SelectedItem as IbisFlowTriggerAbstract;
            if(step == null) return;
            IbisTemplate template = step.Template;
            if(template == null) return;
            foreach (IbisDataSetAbstract templateDataSet in template.IbisDatasets) {
                IbisDataSetAbstract ibis = templateDataSet.Clone() as IbisDataSetAbstract;
                IbisDictionary[templateDataSet.Name].IsActive = true;
                IbisDictionary[templateDataSet.Name].FieldsCount = ibis.FieldsCount;
                IbisDictionary[templateDataSet.Name].Fields = ibis.Fields;
                IbisDictionary[templateDataSet.Name].Parameter = ibis.Parameter;
            }
            FlowStepsActionComboBox.IsDropDownOpen = false;
            MainTabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Moves the active flow to the selected step when its Step differs from the selected
        /// index, then scrolls that row into view. Selections that are not steps are ignored.
        /// </summary>
        private void OnFlowActiveDataGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            DataGrid dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(!(dataGrid.SelectedItem is IbisFlowTriggerAbstract)) return;
            if(!ibisFlowActive.Step.Equals(dataGrid.SelectedIndex)) ibisFlowActive.MoveToIndex(dataGrid.SelectedIndex);
            dataGrid.ScrollIntoView(dataGrid.SelectedItem);
        }

        /// <summary>
        /// Logs through the dispatcher and saves the flows directly in the handler.
        /// </summary>
        private void OnFlowActiveDataGridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
            Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Schritt eines Ablaufs umbenannt"); }));
            SerializeIbisFlows();
        }

        /// <summary>
        /// Copies the message of the double-clicked log entry to the clipboard; empty messages are
        /// skipped.
        /// </summary>
        private void OnLogDataGridDoubleClick(object sender, MouseButtonEventArgs e) {
            DataGrid dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(e?.OriginalSource is Border) return;
            LogEntry log = dataGrid.SelectedItem as LogEntry;
            if(log == null) return;
            if(string.IsNullOrEmpty(log.Message)) return;
            System.Windows.Clipboard.SetText(log.Message);
        }

        /// <summary>
        /// Runs on a System.Timers thread, so additions to the bound collection and all logging are
        /// marshalled to the dispatcher, and the collection is read from a copy taken there.
        /// </summary>
        private void OnSerialPortObserverElapsed(object sender, ElapsedEventArgs e) {
            // Names of the serial ports present right now.
            string[] ports = SerialPortEx.GetList();
            // A copy of the collection, taken on the UI thread, so later additions through the
            // dispatcher do not change the array iterated here.
            SerialPortEx[] serialPorts = Dispatcher.Invoke(() => SerialPortCollection.ToArray());

            // Ports that disappeared lose their Port object and become Removed. Removal is logged
            // only when the port was Open or Available, so later ticks, which find it already
            // Removed, log nothing more.
            for (int i = serialPorts.Length - 1; i >= 0; i--) {
                SerialPortEx serialPort = serialPorts[i];
                if(!ports.Contains(serialPort.Name)) {
                    if(serialPort.State == SerialPortStates.Open || serialPort.State == SerialPortStates.Available) Dispatcher.BeginInvoke(new Action(() => { Logger.Info(string.Format(Properties.Resources.LOG_PORT_REMOVED, serialPort.Name)); }));
                    serialPort.Port = null;
                    serialPort.State = SerialPortStates.Removed;
                }
            }

            foreach (string port in ports) {
                // Prüfen, ob es vorhanden ist, sonst einmalig Standardwerte setzen
                bool serialPortNotExists = serialPorts.Count(element => element.Name == port) == 0;
                // A port seen for the first time gets 1200 baud, even parity, 7 data bits and two
                // stop bits; a known port keeps its saved settings.
                SerialPortEx serialPort = serialPortNotExists ? new SerialPortEx(port, 1200, Parity.Even, 7, StopBits.Two) : serialPorts.First(element => element.Name == port);

                // A null Port means the port is new, loaded from the file or came back after
                // removal. It is created again; only a new port gets the handler, since the others
                // have it already, so each port reports to SerialPortsActive once.
                if(serialPort.Port == null) {
                    // Creates the underlying port object, so the next tick finds Port set and
                    // skips this block.
                    serialPort.Create();
                    if(serialPortNotExists) serialPort.PropertyChanged += OnSerialPortExPropertyChanged;
                    Dispatcher.BeginInvoke(new Action(() => { Logger.Info(string.Format(Properties.Resources.LOG_PORT_FOUND, serialPort.Name)); }));
                }
                // Ports that are not open have their state checked on every tick.
                if(serialPort.State != SerialPortStates.Open) {
                    serialPort.Check();
                }
                // A port that is available again and marked InternalDisabled is reopened.
                if(serialPort.State == SerialPortStates.Available && serialPort.InternalDisabled) {
                    serialPort.Open(false);
                }
                // A new port is added to the bound collection on the UI thread, and the log entry
                // reports whether it was opened.
                if(serialPortNotExists) {
                    // Hinzufügen zu Liste
                    Dispatcher.BeginInvoke(new Action(() => { SerialPortCollection.Add(serialPort); }));
                    Dispatcher.BeginInvoke(new Action(() => {
                        Logger.Success(serialPort.State == SerialPortStates.Open
                                ? string.Format(Properties.Resources.LOG_PORT_FOUND_ACTIVATED, serialPort.Name)
                                : string.Format(Properties.Resources.LOG_PORT_FOUND, serialPort.Name));
                    }));
                }
            }

            // Polls every 10000 ms while any port in the snapshot is open, else every 2000 ms;
            // ports added on this tick are not in the snapshot yet.
            try {
                ((Timer)sender).Interval = serialPorts.Count(element => element.State == SerialPortStates.Open) > 0 ? 10000 : 2000;
            } catch { }
        }

        /// <summary>
        /// Recounts all entries on every change of any data set, whatever property changed; the
        /// constructor also calls it once with null arguments.
        /// </summary>
        private void OnIbisDataSetPropertyChanged(object sender, PropertyChangedEventArgs e) {
            IbisDataSetsActive = IbisDictionary.Count(element => element.Value.IsActive);
        }

        /// <summary>
        /// After a category change the view regroups and its group items are created again, so the
        /// view is refreshed and the expander states restored.
        /// </summary>
        private void OnIbisDataSetCategoriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            CollectionViewSource.GetDefaultView(IbisDataSetsDataGrid.ItemsSource).Refresh();
            InitializeIbisDataSetsDataGrid();
        }

        /// <summary>
        /// Writes the sender's current template to every selected port. Nothing is sent when there
        /// is no data or no selected port. Each data set is refreshed before its bytes are written,
        /// so one data set goes to every port before the next starts.
        /// </summary>
        private void OnIbisSenderCallback() {
            IEnumerable<SerialPortEx> serialPorts = SerialPortCollection.Where(element => element.Selected);
            if(IbisSender?.Data == null) {
                Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Keine Daten für Versand festgelegt."); }));
                return;
            }
            if(!serialPorts.Any()) {
                Dispatcher.BeginInvoke(new Action(() => { Logger.Debug(@"Kein serieller Anschluß für Versand in Verwendung."); }));
                return;
            }

            foreach (IbisDataSetAbstract ibis in IbisSender.Data.IbisDatasets) {
                ibis.Refresh();
                Dispatcher.BeginInvoke(new Action(() => { Logger.Info(string.Format(Properties.Resources.ERROR_IBIS_SENDING, ibis.Name, ibis.ToString().Replace("\n", @"\n"))); }));
                foreach (SerialPortEx port in serialPorts) {
                    port.Write(ibis.GetBytes());
                }
            }
        }

        /// <summary>
        /// Only IsActive changes matter: a flow turning active becomes IbisFlowActive, and any flow
        /// turning inactive clears IbisFlowActive, whichever flow was active.
        /// </summary>
        private void OnIbisFlowPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e == null || e.PropertyName != "IsActive") return;
            IbisFlow ibisFlow = sender as IbisFlow;
            if(ibisFlow == null) return;
            IbisFlowActive = ibisFlow.IsActive ? ibisFlow : null;
        }

        /// <summary>
        /// Every port change recounts the open ports. A "Received" change carrying a new value is
        /// matched against each active data set marked IsResponse, which is treated as an
        /// IbisDataSetResponseAbstract, and each match is logged.
        /// </summary>
        private void OnSerialPortExPropertyChanged(object sender, PropertyChangedEventArgs e) {
            SerialPortsActive = SerialPortCollection.Count(element => element.State == SerialPortStates.Open);
            PropertyChangedEventArgsEx args = e as PropertyChangedEventArgsEx;
            if(args == null || args.NewValue == null) return;
            if(e.PropertyName.Equals("Received")) {
                foreach (var pair in IbisDictionary.Where(element => element.Value.IsActive && element.Value.IsResponse)) {
                    IbisDataSetAbstract ibis = pair.Value;
                    if((ibis as IbisDataSetResponseAbstract).Match(args.NewValue.ToString())) {
                        Dispatcher.BeginInvoke(new Action(() => { Logger.Info(string.Format(Properties.Resources.ERROR_IBIS_RECEIVED, ibis.Name, ibis.ToString().Replace("\n", @"\n"))); }));
                    }
                }
            }
        }

        #endregion
        #region EventHandler

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call it without
        /// arguments.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region Dependency Properties

        /// <summary>
        /// Default scale is 1.0; every value passes OnCoerceScaleValue, and each change is saved by
        /// OnScaleValueChanged.
        /// </summary>
        public static readonly DependencyProperty ScaleValueProperty = DependencyProperty.Register("ScaleValue", typeof(double), typeof(Main), new UIPropertyMetadata(1.0, OnScaleValueChanged, OnCoerceScaleValue));

        /// <summary>
        /// Forwards to the instance method so subclasses can override it; on other objects the
        /// value is returned unchanged.
        /// </summary>
        private static object OnCoerceScaleValue(DependencyObject o, object value) {
            Main main = o as Main;
            if(main != null) return main.OnCoerceScaleValue((double)value);
            return value;
        }

        /// <summary>
        /// Forwards old and new value to the instance method when the object is a Main.
        /// </summary>
        private static void OnScaleValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            (o as Main)?.OnScaleValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// NaN becomes 1.0 and anything below 0.1 becomes 0.1, so 0.05 gives 0.1; there is no upper
        /// limit.
        /// </summary>
        protected virtual double OnCoerceScaleValue(double value) {
            if(double.IsNaN(value)) return 1.0;
            return Math.Max(0.1, value);
        }

        /// <summary>
        /// Saves the scale on every change, including the value set during InitializeCore.
        /// </summary>
        protected virtual void OnScaleValueChanged(double oldValue, double newValue) {
            Properties.Settings.Default.MainWindowScaleValue = newValue;
            Properties.Settings.Default.Save();
        }

        #endregion
    }
}
