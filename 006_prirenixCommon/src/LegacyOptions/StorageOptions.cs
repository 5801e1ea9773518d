using prirenix.Common.Logging;
using prirenix.Common.Utilities;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// The commonly shared class for managing Storage Options
    /// </summary>
    public class StorageOptions : OptionCore, IStorageOptions
    {
        /// <summary>
        /// The lock makes concurrent first reads create only one WorkingDirectory.
        /// </summary>
        private readonly object ThreadLocker = new object();

        private WorkingDirectory _workDirectory;
        /// <summary>
        /// controls settings for the temporary working directory storage
        /// </summary>
        public WorkingDirectory WorkDirectory
        {
            get
            {
                lock (ThreadLocker)
                {
                    if (_workDirectory == null)
                    {
                        // This raises PropertyChanged from inside the getter while the lock is
                        // held, so handlers run under the lock.
                        SetOptionsProperty(ref _workDirectory, new WorkingDirectory { TopLevelWorkingFolderName = "prirenix" });
                    }

                    return _workDirectory;
                }
            }

            // The setter does not take the lock. Assigning null makes the next read create a new
            // default.
            set { SetOptionsProperty(ref _workDirectory, value); }
        }

        #region save/load options
        /// <summary>
        /// Both load and save only log a message; this section has nothing to persist.
        /// </summary>
        public void LoadSettings()
        {
            // there are no loadable settings for this object
            SimpleLogger.Instance.Debug(this, @"WorkingDirectoryOptions doesn't currently support any saved settings");
        }

        public void SaveSettings()
        {
            // there are no loadable settings for this object
            SimpleLogger.Instance.Debug(this, @"WorkingDirectoryOptions doesn't currently support any saved settings");
        }
        #endregion
    }
}
