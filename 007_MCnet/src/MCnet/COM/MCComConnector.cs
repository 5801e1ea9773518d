using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using prirenix.Common.Utilities;
using MediaCenter;
using NLog;

namespace MCnet.COM {
    internal static class MCComConnector {
        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();
        private static readonly object InstanceLock = new object();
        private static readonly Timer ConnectionTimer = new Timer();
        private static IMJAutomation _instance;
        /// <summary>
        /// The attempt under way: it ends with GetMC's result or error, or with the timeout.
        /// </summary>
        private static TaskCompletionSource<IMJAutomation> _connecting;
        /// <summary>
        /// Milliseconds: 120000 is 120 seconds. Zero turns the timer off.
        /// </summary>
        private static int _connectionTimeout = 120000;

        public static IMJAutomation Instance {
            get {
                // Fast path without the lock. The lock means only one GetMC is awaited at a time. If it
                // yields null, the next access tries again.
                if (_instance != null) return _instance;
                lock (InstanceLock) {
                    if (_instance == null) {
                        // GetMC runs on a pool thread, so the connection timer can end this wait
                        // when the attach or launch hangs.
                        TaskCompletionSource<IMJAutomation> connecting = new TaskCompletionSource<IMJAutomation>();
                        _connecting = connecting;
                        Task.Run(() => {
                            try {
                                connecting.TrySetResult(GetMC());
                            } catch (Exception ex) {
                                connecting.TrySetException(ex);
                            }
                        });
                        _instance = connecting.Task.GetAwaiter().GetResult();
                    }
                }

                return _instance;
            }
        }

        public static bool InstanceExists {
            get { return _instance != null; }
        }

        /// <summary>
        /// Tracks whether MC was launched by this library (otherwise we connected to an existing instance)
        /// </summary>
        public static bool LaunchedMC { get; private set; }

        /// <summary>
        /// Controls how long the initial connection attempt is made.
        /// </summary>
        /// <remarks>
        /// <para>The timeout doesn't have to be this long, but if MC takes this long to succeed in attaching it indicates a problem which won't be resolved with a retry (such as a security error or that a dialog appeared prompting for input).</para>
        /// </remarks>
        [System.ComponentModel.DefaultValue(120000)]
        public static int ConnectionTimeout {
            get { return _connectionTimeout; }
            set {
                // Zero is accepted and means no timeout, because RunConnectionTimer then returns
                // early.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value",
                        "The ConnectionTimeout cannot be a negative value.");
                _connectionTimeout = value;
            }
        }

        public static bool Connect() {
            // InstanceExists is checked first so an existing connection skips the lock. Reading
            // Instance is what attempts the connection.
            if (InstanceExists) {
                return true;
            }

            if (Instance != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a running instance of MC, or a new one by locating the install location if no running instances were found.
        /// </summary>
        /// <returns>An instance of MC as type IMJAutomation</returns>
        private static IMJAutomation GetMC() {
            // The timer starts before the attach or launch so a hang there can be timed.
            RunConnectionTimer();
            try {
                // Bind to any running copy of MC
                MCAutomation instance = GetRunningMC();
                if (instance != null) return instance;
            } catch (Exception ex) {
                switch (ex.HResult) {
                    case -2147221021:
                    case -2147467263: // E_NOTIMPL: no COM to ask (Mono); launching still works
                        // No instance was found
                        ClassLogger.Info("No running instance of MC found.");
                        MCAutomation instance = LaunchMC();
                        if (instance != null) return instance;
                        break;

                    case -2147221005:
                        throw new InvalidOperationException(
                            "MC isn't registered properly in COM.  Reinstall the current version of Media Center.", ex);

                    default:
                        // All other exceptions are thrown
                        throw;
                }
            }

            return null;
        }

        private static void RunConnectionTimer() {
            if (ConnectionTimeout == 0)
                return;
            ConnectionTimer.Elapsed -= ThrowConnectionTimedOut;
            ConnectionTimer.Elapsed += ThrowConnectionTimedOut;
            // One-shot: the timeout fires at most once per start.
            ConnectionTimer.AutoReset = false;
            ConnectionTimer.Interval = ConnectionTimeout;
            ConnectionTimer.Enabled = true;
        }

        /// <summary>
        /// Returns a running instance of MC, or throws an exception if none was found.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the MC instance doesn't have a valid Automation interface attached.</exception>
        /// <exception cref="COMException">Thrown when no running instance of MC could be found.</exception>
        private static MCAutomation GetRunningMC() {
            ClassLogger.Info("Attempting to connect to running instance of MC.");
            MCAutomation instance = (MCAutomation) Marshal.GetActiveObject("MediaJukebox Application");

            if (ValidateInstance(instance)) {
                // The timer is stopped on success so the timeout handler doesn't run after
                // attaching.
                ConnectionTimer.Enabled = false;
                ClassLogger.Info("Successfully connected to Media Center.");
                return instance;
            }

            return null;
        }

        private static MCAutomation LaunchMC() {
            ClassLogger.Info("Launching Media Center...");
            try {
                MCAutomation mcInstance =
                    (MCAutomation) Microsoft.VisualBasic.Interaction.CreateObject("MediaJukebox Application");
                if (ValidateInstance(mcInstance)) {
                    ConnectionTimer.Enabled = false;
                    ClassLogger.Info("Successfully launched Media Center.");
                    // Set only after a launched copy passes validation. A copy reached through
                    // GetRunningMC leaves it false.
                    LaunchedMC = true;
                    return mcInstance;
                }

                return null;
            } catch (Exception ex) {
                // The timer is stopped on failure too, so a timeout doesn't follow an error
                // already logged and rethrown.
                ConnectionTimer.Enabled = false;
                ClassLogger.Fatal("Launching MC Failed: {0}", ex.Message);
                ClassLogger.Fatal(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true or throws. It never returns false.
        /// </summary>
        private static bool ValidateInstance(MCAutomation instance) {
            // Interface version 2 or higher is required. Version 1 is rejected with the received
            // value in the message.
            if (instance.IVersion >= 2) {
                return true;
            }

            _instance = null;

            ConnectionTimer.Enabled = false;

            throw new InvalidOperationException(string.Format(
                "MC instance doesn't support the required Automation Interface (Required: 2, Received: {0})",
                instance.IVersion));
        }

        private static void ThrowConnectionTimedOut(object source, ElapsedEventArgs e) {
            // The timeout only fails the attempt if no instance has been stored by the time it
            // fires; the waiting caller then throws it.
            if (_instance == null)
                // ReSharper disable once NotResolvedInText
                _connecting.TrySetException(new InvalidOperationException(string.Format(
                    "MC failed to load within timeout: {0} seconds.",
                    TimeSpanUtil.ConvertMillisecondsToSeconds(ConnectionTimeout))));
        }
    }
}
