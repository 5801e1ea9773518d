using System;
using System.IO;

namespace MCAutoQueue
{
    internal class GlobalOptions : prirenix.Common.Options.Options
    {
        private FileInfo _configFile;
        private bool _disableProcessorTimeouts;
        private int _defaultTimeout = 30;
        private bool _autoSaveConfig = true;

        /// <summary>
        /// The .aqconfig file in use: the one last used, by default one in the user's application data folder.
        /// </summary>
        public FileInfo ConfigFile
        {
            get { return this._configFile; }
            set { SetOptionsProperty(ref this._configFile, value, "ConfigFile"); }
        }

        /// <summary>
        /// Set by --notimeout for this run only; not saved.
        /// </summary>
        public bool DisableProcessorTimeouts
        {
            get { return this._disableProcessorTimeouts; }
            set { SetOptionsProperty(ref this._disableProcessorTimeouts, value, "DisableProcessorTimeouts"); }
        }

        /// <summary>
        /// The timeout (minutes, 1 to 35790) that newly added processors start with.
        /// </summary>
        public int DefaultTimeout
        {
            get { return this._defaultTimeout; }
            set { SetOptionsProperty(ref this._defaultTimeout, value, "DefaultTimeout"); }
        }

        public bool AutoSaveConfig
        {
            get { return this._autoSaveConfig; }
            set { SetOptionsProperty(ref this._autoSaveConfig, value, "AutoSaveConfig"); }
        }

        public static string DefaultConfigFileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "prirenix", Program.AppName, Program.AppName + ".aqconfig");
            }
        }

        public override void LoadSettings()
        {
            base.LoadSettings();
            // AutoExit comes from the command line only: a saved one would turn the next start without --autorun into an error
            this.AutoRunOptions.AutoExit = false;
            string configFile = global::MCAutoQueue.Properties.Settings.Default.ConfigFile;
            this.ConfigFile = new FileInfo(string.IsNullOrEmpty(configFile) ? DefaultConfigFileName : configFile);
            this.DefaultTimeout = global::MCAutoQueue.Properties.Settings.Default.DefaultTimeout;
            this.AutoSaveConfig = global::MCAutoQueue.Properties.Settings.Default.AutoSaveConfig;
            this.LoggerOptions.SetupFileLogger();
        }

        public override void SaveSettings()
        {
            global::MCAutoQueue.Properties.Settings.Default.ConfigFile = this.ConfigFile.FullName;
            global::MCAutoQueue.Properties.Settings.Default.DefaultTimeout = this.DefaultTimeout;
            global::MCAutoQueue.Properties.Settings.Default.AutoSaveConfig = this.AutoSaveConfig;

            base.SaveSettings();

            global::MCAutoQueue.Properties.Settings.Default.Save();
        }
    }
}
