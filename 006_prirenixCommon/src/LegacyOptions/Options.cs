using System.ComponentModel;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// The commonly shared class for managing application options
    /// </summary>
    public class Options : OptionCore, IOptions
    {
        #region options sections
        private IAutoRunOptions _autoRunOptions;
        public IAutoRunOptions AutoRunOptions
        {
            // The section is created on first read. Only an instance created here is subscribed,
            // so its changes are forwarded; an instance assigned through the setter is stored as
            // is.
            get
            {
                if (_autoRunOptions == null)
                {
                    InitAutoRunOptions();
                }
                return _autoRunOptions;
            }
            // Assigning null makes the next read create and subscribe a fresh section.
            set { SetOptionsProperty(ref _autoRunOptions, value); }
        }
        private ILoggerOptions _loggerOptions;
        public ILoggerOptions LoggerOptions
        {
            get
            {
                if (_loggerOptions == null)
                {
                    InitLoggerOptions();
                }
                return _loggerOptions;
            }
            set { SetOptionsProperty(ref _loggerOptions, value); }
        }

        private IStorageOptions _storageOptions;
        /// <summary>
        /// specifies settings for Storage Options
        /// </summary>
        public IStorageOptions StorageOptions
        {
            get
            {
                if (_storageOptions == null)
                {
                    InitWorkingDirectoryOptions();
                }
                return _storageOptions;
            }

            set { SetOptionsProperty(ref _storageOptions, value); }
        }
        #endregion

        #region Standard Option Settings Save or reload
        /// <summary>
        /// Load option settings from the registry
        /// </summary>
        public virtual void LoadSettings()
        {
            LoadSettings(false);
        }

        /// <summary>
        /// Load the option from the registry
        /// </summary>
        /// <param name="omitLogSettings">omit loading the LoggerSettings. the LoggerSettings are loaded from the file.</param>
        public void LoadSettings(bool omitLogSettings)
        {
            // Each section's load already saves; the final Save also covers the case where the
            // logger section is skipped.
            AutoRunOptions.LoadSettings();
            if (!omitLogSettings)
            {
                LoggerOptions.LoadSettings();
            }

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saves the settings of the AutoRunOptions and LoggerOptions to the application settings
        /// making them available (and persistent) the next time the program is loaded.
        /// </summary>
        public virtual void SaveSettings()
        {
            // Unlike loading, saving always includes the logger section. The storage section is
            // not saved here, and its own load and save only log a message.
            AutoRunOptions.SaveSettings();
            LoggerOptions.SaveSettings();
            Properties.Settings.Default.Save();
        }
        #endregion

        #region Event and Internal functions

        private void InitAutoRunOptions()
        {
            _autoRunOptions = new AutoRunOptions();
            _autoRunOptions.PropertyChanged += _autoRunOptions_PropertyChanged;
        }

        void _autoRunOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event is re-raised with this object as sender and the child's property name, so
            // subscribers cannot tell which section changed.
            OnPropertyChanged(this, e);
        }

        private void InitLoggerOptions()
        {
            _loggerOptions = new LoggerOptions();
            _loggerOptions.PropertyChanged += _loggerOptions_PropertyChanged;
        }

        void _loggerOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, e);
        }

        private void InitWorkingDirectoryOptions()
        {
            _storageOptions = new StorageOptions();
            _storageOptions.PropertyChanged += StorageOptionsPropertyChanged;
        }

        void StorageOptionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, e);
        }
        #endregion
    }
}
