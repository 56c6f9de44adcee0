/*
 * Each test gets a fresh temp folder in which socat links two pseudo-terminals, near and far. The
 * test's SerialPortEx uses near, and the plain SerialPort _far reads or writes the other end.
 * Dispose closes both ports, kills socat if it still runs and deletes the folder. The tests cover
 * a written telegram, matching of received text, opening a port that does not exist, opening
 * through Selected, changed settings and the ports file.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using GALSANIX;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.Logger;
using GALSANIX.Models;
using GALSANIX.Properties;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// The serial line is a pseudo-terminal pair from socat: what is written to one end is read at
    /// the other. Mono's SerialPort opens it through the ioctl shim that tests/run.sh preloads.
    /// </summary>
    public sealed class SerialPortTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance has its own
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process _socat;
        private readonly string _near;
        private readonly SerialPort _far;
        private SerialPortEx _port;

        public SerialPortTests()
        {
            Directory.CreateDirectory(this._folder);
            this._near = Path.Combine(this._folder, "near");
            string far = Path.Combine(this._folder, "far");
            // Each pty address makes socat create a pseudo-terminal in raw mode without echo and
            // link it at the given path.
            this._socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={this._near} pty,raw,echo=0,link={far}") { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 s for both links. If they never appear, the constructor
            // goes on and _far.Open fails.
            for (int i = 0; i < 100 && !(File.Exists(this._near) && File.Exists(far)); i++) Thread.Sleep(50);
            // A Read that gets no data throws after 5 s instead of blocking the test forever.
            this._far = new SerialPort(far, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 5000 };
            this._far.Open();
        }

        public void Dispose()
        {
            // Null-conditional because tests that never set _port leave it null.
            this._port?.Port?.Close();
            this._far.Close();
            if (!this._socat.HasExited) this._socat.Kill();
            Directory.Delete(this._folder, true);
        }

        private SerialPortEx OpenNear()
        {
            this._port = new SerialPortEx(this._near, 9600, Parity.None, 8, StopBits.One);
            this._port.Open(true);
            Assert.Equal(SerialPortStates.Open, this._port.State);
            return this._port;
        }

        [Fact]
        public void TelegramArrivesByteForByte()
        {
            SerialPortEx port = this.OpenNear();
            IbisDS001 line = new IbisDS001(true);
            line.Fields[0].Value = "12";
            byte[] telegram = line.GetBytes();

            port.Write(telegram);

            byte[] received = new byte[telegram.Length];
            // Read can return fewer bytes than asked for, so the loop runs until the whole
            // telegram has arrived.
            for (int count = 0; count < received.Length;)
            {
                count += this._far.Read(received, count, received.Length - count);
            }
            // Field value 12 is sent as the three digits 012 after 'l', then carriage return 13.
            // The last byte is 127 XORed with every byte before it.
            Assert.Equal(new byte[] { (byte)'l', (byte)'0', (byte)'1', (byte)'2', 13, 127 ^ 'l' ^ '0' ^ '1' ^ '2' ^ 13 }, received);
        }

        [Fact]
        public void ReceivedTextIsMatchedAgainstReplies()
        {
            SerialPortEx port = this.OpenNear();
            string text = "";
            port.PropertyChanged += (sender, e) =>
            {
                // Text can arrive in several pieces, so each NewValue is appended.
                if (e.PropertyName == "Received") text += ((PropertyChangedEventArgsEx)e).NewValue;
            };

            this._far.Write("a5\r");

            // Waits up to 5 s for all three characters.
            for (int i = 0; i < 100 && text.Length < 3; i++) Thread.Sleep(50);
            Assert.Equal("a5\r", text);
            IbisDS120 status = new IbisDS120(true);
            // Match parses the received text into the data set's fields, and field 0 then outputs
            // "5".
            Assert.True(status.Match(text));
            Assert.Equal("5", status.Fields[0].Output);
        }

        [Fact]
        public void MissingPortIsNotOpenedAndLogged()
        {
            Logger.SetLevel(LogLevel.AllWithDebug);
            // A path inside the temp folder that does not exist, so opening it must fail.
            SerialPortEx port = new SerialPortEx(Path.Combine(this._folder, "missing"), 1200, Parity.Even, 7, StopBits.Two);

            port.Open(true);

            Assert.NotEqual(SerialPortStates.Open, port.State);
            Assert.Equal(LogLevel.Error, Logger.Data[0].Level);
            Assert.StartsWith(Resources.ERROR_PORT_OPEN, Logger.Data[0].Message);
        }

        [Fact]
        public void SelectedOpensAndClosesThePort()
        {
            SerialPortEx port = this._port = new SerialPortEx(this._near, 9600, Parity.None, 8, StopBits.One);
            // Only created, not opened; setting Selected opens it.
            port.Create();

            port.Selected = true;
            Assert.Equal(SerialPortStates.Open, port.State);
            Assert.True(port.Port.IsOpen);

            port.Selected = false;
            // Closing leaves the port Available rather than removed.
            Assert.Equal(SerialPortStates.Available, port.State);
            Assert.False(port.Port.IsOpen);
        }

        [Fact]
        public void ChangedSettingsReachThePortClosedOrOpen()
        {
            SerialPortEx port = this._port = new SerialPortEx(this._near, 9600, Parity.None, 7, StopBits.One);
            port.Create();

            // A change made while the port is closed is applied when it opens. The baud rate below
            // is changed while it is open.
            port.DataBits = 8;
            port.Selected = true;
            Assert.Equal(SerialPortStates.Open, port.State);
            Assert.Equal(8, port.Port.DataBits);

            port.BaudRate = 19200;
            Assert.Equal(19200, port.Port.BaudRate);
        }

        [Fact]
        public void PortsFileKeepsNamesAndSettings()
        {
            ObservableCollection<SerialPortEx> ports = new ObservableCollection<SerialPortEx>
            {
                new SerialPortEx("COM1", 1200, Parity.Even, 7, StopBits.Two) { Selected = true },
                new SerialPortEx("COM2", 9600, Parity.None, 8, StopBits.One)
            };
            XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<SerialPortEx>));
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                serializer.Serialize(writer, ports);
            }
            stream.Position = 0;

            ObservableCollection<SerialPortEx> loaded = (ObservableCollection<SerialPortEx>)serializer.Deserialize(XmlReader.Create(stream));

            Assert.Equal(new[] { "COM1|1200|Even|7|Two|True", "COM2|9600|None|8|One|False" },
                loaded.Select(p => $"{p.Name}|{p.BaudRate}|{p.Parity}|{p.DataBits}|{p.StopBits}|{p.Selected}"));
            // No port object comes back from the file, only names and settings.
            Assert.All(loaded, p => Assert.Null(p.Port));
        }
    }
}
