/*
 * Polls the machine's internet connection every two seconds and reports when usable connectivity
 * appears or disappears. A Windows Forms timer ticks on the UI thread and hands each check to a
 * BackgroundWorker, so the WinINet call does not block that thread. The timer starts only when
 * UInternet.InternetIsPermitted allows it. Each check stores the connected result and the WinINet
 * flag bits in read-only properties, and raises ConnectionStatusChanged when ValidConnection
 * differs from its value before the check. Because the check runs in DoWork, that event fires on a
 * thread-pool thread, not the UI thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using VelnoTro.Utils;

namespace VelnoTro.Core.Invisible
{
    //отвечает за определение наличия и состояния соединения с интернетом.
    [Flags()]
    enum InternetConnectionState : int
    {
        /// <summary>
        /// Values are the WinINet flag bits, so several can be set together; they are tested with
        /// bitwise AND.
        /// </summary>
        INTERNET_CONNECTION_MODEM = 0x1,
        INTERNET_CONNECTION_LAN = 0x2,
        INTERNET_CONNECTION_PROXY = 0x4,
        INTERNET_RAS_INSTALLED = 0x10,
        INTERNET_CONNECTION_OFFLINE = 0x20,
        INTERNET_CONNECTION_CONFIGURED = 0x40
    }


    public partial class InetConnectionMonitor : Component
    {
        const int UpdateInterval = 2000;

        [DllImport("WinINet", CharSet = CharSet.Auto)]
        static extern bool InternetGetConnectedState(
            ref InternetConnectionState lpdwFlags,
            int dwReserved);

        public bool IsConfigured { get; private set; }
        public bool IsOffline { get; private set; }
        public bool IsConnectedUsingModem { get; private set; }
        public bool IsConnectedUsingLAN { get; private set; }
        public bool IsProxyUsed { get; private set; }
        public bool IsRasEnabled { get; private set; }

        /// <summary>
        /// Needs both a connected result and no offline flag: WinINet returning true with flag 0x20
        /// set still gives false.
        /// </summary>
        public bool ValidConnection
        {
            get
            {
                bool result = Connected && !IsOffline;
                return result;
            }
        }

        bool _connected = false;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Connected
        {
            get
            {
                return _connected;
            }
            set
            {
                // Only traces a change; no event is raised from here.
                if (value != _connected)
                {
                    Trace.WriteLine(@"ChangedConnectedState!");
                }
                _connected = value;
            }
        }



        System.Windows.Forms.Timer T;

        public InetConnectionMonitor()
        {
            InitializeComponent();
            SetupT();
        }

        public InetConnectionMonitor(IContainer container)
        {
            // Adding to the container lets the container's disposal dispose this monitor and,
            // through components, its timer.
            container.Add(this);
            InitializeComponent();
            SetupT();
        }

        public delegate void VoidDelegate();

        public event VoidDelegate ConnectionStatusChanged;

        void SetupT()
        {
            Trace.WriteLine("SetupT()");
            // Held in components, so disposing the monitor also stops and disposes the timer.
            T = new System.Windows.Forms.Timer(components);
            T.Interval = UpdateInterval;
            T.Tick += TimerTick;
            if (UInternet.InternetIsPermitted())
                T.Start();
            _bw = new System.ComponentModel.BackgroundWorker();
            _bw.DoWork += BwDoWork;
        }

        private System.ComponentModel.BackgroundWorker _bw;
        void BwDoWork(object sender, DoWorkEventArgs e)
        {
            Trace.WriteLine("BwDoWork()");
            RefreshConnectedToInternetWinINet();
        }

        [DebuggerStepThrough]
        void TimerTick(object sender, EventArgs e)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " TimerTick()");
            if (_bw == null)
            {
                return;
            }
            //в фоновом потоке проверяем, есть ли соединение с интернетом
            if (_bw.IsBusy)
            {
                // RunWorkerAsync throws InvalidOperationException on a busy worker, so a tick that
                // arrives during a slow check is only traced and skipped.
                Trace.WriteLine("Busy");
            }
            else
            {
                _bw.RunWorkerAsync();
            }
        }

        internal void RefreshConnectedToInternetWinINet()
        {
            Trace.WriteLine(@"RefreshConnectedToInternetWinINet()");
            // Captured before the properties change, so the comparison at the end sees the old
            // state.
            bool wasConnected = ValidConnection;

            // Starts at zero so that when WinINet is missing every flag reads false, IsOffline
            // included, and ValidConnection then equals Connected alone.
            InternetConnectionState state = 0;
            try
            {
                Connected = InternetGetConnectedState(ref state, 0);
            }
            catch (DllNotFoundException)
            {
                // No WinINet (Mono on Linux): the network interfaces tell whether the program is online.
                Connected = UInternet.InternetConnectionExists;
            }
            IsConfigured = ((state & InternetConnectionState.INTERNET_CONNECTION_CONFIGURED) != 0);
            IsOffline = ((state & InternetConnectionState.INTERNET_CONNECTION_OFFLINE) != 0);
            IsConnectedUsingModem = ((state & InternetConnectionState.INTERNET_CONNECTION_MODEM) != 0);
            IsConnectedUsingLAN = ((state & InternetConnectionState.INTERNET_CONNECTION_LAN) != 0);
            IsProxyUsed = ((state & InternetConnectionState.INTERNET_CONNECTION_PROXY) != 0);
            IsRasEnabled = ((state & InternetConnectionState.INTERNET_RAS_INSTALLED) != 0);

            // Fires only when ValidConnection changes, not when the individual flags change.
            if (wasConnected != ValidConnection)
            {
                if (ConnectionStatusChanged != null)
                {
                    ConnectionStatusChanged();
                }
            }
        }
    }
}
