using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Serialization;

namespace GALSANIX.Models
{
    /// <summary>
    /// A serial port of the machine with the settings it is opened with. Name, settings and Selected
    /// are written to the ports file; the port object and its state are not. Received text is
    /// reported as the property "Received" with PropertyChangedEventArgsEx. Errors are logged, not
    /// thrown.
    /// </summary>
    [Serializable]
    public class SerialPortEx : INotifyPropertyChanged
    {
        private SerialPortStates _state = SerialPortStates.Registered;
        private SerialPort _port;
        private bool _selected;
        private int _baudRate;
        private Parity _parity;
        private int _dataBits;
        private StopBits _stopBits;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        /// <summary>
        /// The four settings reach the port object as they are changed: an open port takes them at
        /// once, a closed one when it is opened.
        /// </summary>
        public int BaudRate
        {
            get { return this._baudRate; }
            set
            {
                this._baudRate = value;
                this.Apply(port => port.BaudRate = value);
            }
        }

        public Parity Parity
        {
            get { return this._parity; }
            set
            {
                this._parity = value;
                this.Apply(port => port.Parity = value);
            }
        }

        public int DataBits
        {
            get { return this._dataBits; }
            set
            {
                this._dataBits = value;
                this.Apply(port => port.DataBits = value);
            }
        }

        public StopBits StopBits
        {
            get { return this._stopBits; }
            set
            {
                this._stopBits = value;
                this.Apply(port => port.StopBits = value);
            }
        }

        [XmlIgnore]
        public SerialPortStates State
        {
            get { return this._state; }
            set
            {
                if (this._state.Equals(value)) return;
                this._state = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set to null when the port has disappeared: the old port object is released. A port that
        /// was open then is marked InternalDisabled, so it is opened again once it is back.
        /// </summary>
        [XmlIgnore]
        public SerialPort Port
        {
            get { return this._port; }
            set
            {
                if (value == null)
                {
                    this.InternalDisabled |= this.State == SerialPortStates.Open;
                    this.Release();
                }
                this._port = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Selecting opens the port and deselecting closes it. A port loaded from the file has no
        /// Port yet: Main opens the selected ones with Open(true) after loading.
        /// </summary>
        public bool Selected
        {
            get { return this._selected; }
            set
            {
                if (this._selected.Equals(value)) return;
                this._selected = value;
                this.OnPropertyChanged();
                if (!value) this.InternalDisabled = false;
                if (this.Port == null) return;
                if (value) this.Open(false);
                else this.Close();
            }
        }

        [XmlIgnore]
        public bool InternalDisabled { get; set; }

        public SerialPortEx()
        {
        }

        public SerialPortEx(string name, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            this.Name = name;
            this.BaudRate = baudRate;
            this.Parity = parity;
            this.DataBits = dataBits;
            this.StopBits = stopBits;
        }

        /// <summary>
        /// The port names of the machine, or none if they can't be read.
        /// </summary>
        public static string[] GetList()
        {
            try
            {
                return SerialPort.GetPortNames();
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_GETLIST, e.Message));
            }
            return new string[0];
        }

        public void Create()
        {
            try
            {
                this.Port = new SerialPort(this.Name, this.BaudRate, this.Parity, this.DataBits, this.StopBits);
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_CREATE, e.Message));
            }
        }

        /// <summary>
        /// A port that can be opened is there and free: Available. Any other is Registered.
        /// </summary>
        public void Check()
        {
            try
            {
                this.Port.Open();
                this.Port.Close();
                this.State = SerialPortStates.Available;
            }
            catch (Exception e)
            {
                this.State = SerialPortStates.Registered;
                SerialPortEx.Log(() => Logger.Debug(Resources.ERROR_PORT_CHECK, e.Message));
            }
        }

        /// <summary>
        /// Opens the port, creating it first when create is true or no port exists yet, and starts
        /// reading from it.
        /// </summary>
        public void Open(bool create)
        {
            if (this.State == SerialPortStates.Open) return;
            try
            {
                if (create || this.Port == null) this.Create();
                this.Port.Open();
                this.InternalDisabled = false;
                this.State = SerialPortStates.Open;
                SerialPort port = this.Port;
                new Thread(() => this.Read(port)) { IsBackground = true }.Start();
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_OPEN + this.Name, e.Message));
            }
        }

        private void Close()
        {
            if (this.State != SerialPortStates.Open) return;
            try
            {
                this.Port.Close();
                this.State = SerialPortStates.Available;
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_CLOSE + this.Name, e.Message));
            }
        }

        private void Release()
        {
            try
            {
                this._port?.Dispose();
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Debug(Resources.ERROR_PORT_CLOSE + this.Name, e.Message));
            }
        }

        /// <summary>
        /// A port that refuses a setting keeps its old one; the error names the settings.
        /// </summary>
        private void Apply(Action<SerialPort> apply)
        {
            if (this.Port == null) return;
            try
            {
                apply(this.Port);
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(string.Format(Resources.ERROR_PORT_ERROR, this.Name, e.GetType().Name, this.BaudRate, this.Parity, this.DataBits, this.StopBits), e.Message));
            }
        }

        public void Write(byte[] data)
        {
            try
            {
                this.Port.Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_WRITE + this.Name, e.Message));
            }
        }

        /// <summary>
        /// Polls the open port for bytes, since Mono never raises SerialPort.DataReceived. Ends when
        /// the port is closed.
        /// </summary>
        private void Read(SerialPort port)
        {
            try
            {
                while (port.IsOpen)
                {
                    if (port.BytesToRead > 0)
                    {
                        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgsEx("Received", port.ReadExisting()));
                    }
                    else
                    {
                        Thread.Sleep(20);
                    }
                }
            }
            catch (Exception e)
            {
                if (port.IsOpen) SerialPortEx.Log(() => Logger.Error(Resources.ERROR_PORT_READ + this.Name, e.Message));
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The log is shown by the window, whose list takes changes only on the UI thread, so an
        /// entry made on another thread goes through the application's dispatcher. WPF exists only
        /// on Windows; elsewhere (the tests under Mono) the entry is added at once.
        /// </summary>
        private static void Log(Action log)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SerialPortEx.LogOnApplicationThread(log);
            else log();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LogOnApplicationThread(Action log)
        {
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess()) log();
            else dispatcher.BeginInvoke(log);
        }
    }
}
