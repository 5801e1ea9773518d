namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// The commonly shared class for managing AutoRun Options
    /// </summary>
    public class AutoRunOptions : OptionCore, IAutoRunOptions
    {
        /// <summary>
        /// These values are stored as integers (Always = 0, IfErrorsOccur = 1, Never = 2), so
        /// reordering or inserting members changes what an already saved setting means.
        /// </summary>
        public enum ShowProgressStyles
        {
            Always,
            IfErrorsOccur,
            Never
        }

        private bool _runMinimized;
        /// <summary>
        /// if true the app will run minimized
        /// </summary>
        public bool RunMinimized
        {
            get { return _runMinimized; }
            set { SetOptionsProperty(ref _runMinimized, value); }
        }

        private ShowProgressStyles _showProgress;
        /// <summary>
        /// controls when the app will show progress to the user to keep them informed
        /// </summary>
        public ShowProgressStyles ShowProgress
        {
            get { return _showProgress; }
            set { SetOptionsProperty(ref _showProgress, value); }
        }

        private bool _autoExit;
        /// <summary>
        /// if true the app will close once the desired task is completed.
        /// </summary>
        public bool AutoExit
        {
            get { return _autoExit; }
            set { SetOptionsProperty(ref _autoExit, value); }
        }

        private bool _autoExitIfSucceeded = true;
        /// <summary>
        /// if true the app will close once the desired task is completed successfully.
        /// </summary>
        public bool AutoExitIfSucceeded
        {
            get { return _autoExitIfSucceeded; }
            set { SetOptionsProperty(ref _autoExitIfSucceeded, value); }
        }

        private bool _autoRun;
        /// <summary>
        /// if true the app will automatically run on load
        /// </summary>
        public bool AutoRun
        {
            get { return _autoRun; }
            set { SetOptionsProperty(ref _autoRun, value); }
        }

        #region save/load options
        public void LoadSettings()
        {
            LoadAutoRunSettings();
        }

        private void LoadAutoRunSettings()
        {
            // The upgrade runs first so that the values read below are the ones carried over from
            // an earlier settings version.
            UpdateSettings();
            // A stored number outside the enum (for example 5) is not applied; instead the current
            // ShowProgress is written back so the stored setting becomes valid again.
            if (System.Enum.IsDefined(typeof (ShowProgressStyles), (ShowProgressStyles) Properties.Settings.Default.ShowProgress))
            {
                ShowProgress = (ShowProgressStyles) Properties.Settings.Default.ShowProgress;
            }
            else
            {
                Properties.Settings.Default.ShowProgress = System.Convert.ToInt32(ShowProgress);
            }

            AutoExit = Properties.Settings.Default.AutoExit;
            // This save also persists a ShowProgress value that was corrected above.
            Properties.Settings.Default.Save();
        }

        public void SaveSettings()
        {
            SaveAutoRunSettings();
        }

        private void SaveAutoRunSettings()
        {
            // Only ShowProgress and AutoExit are written here; the other properties are kept in
            // memory only.
            Properties.Settings.Default.ShowProgress = (int)ShowProgress;
            Properties.Settings.Default.AutoExit = AutoExit;
            Properties.Settings.Default.Save();
        }
        #endregion
    }
}
