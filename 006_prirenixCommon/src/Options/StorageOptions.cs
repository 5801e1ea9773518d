using System;
using System.Runtime.Serialization;
using prirenix.Common.Utilities;

namespace prirenix.Common.Options
{
    /// <summary>
    /// Used to store information about the storage options for the app
    /// </summary>
    [Serializable]
    public class StorageOptions : OptionSet, IStorageOptions
    {
        /// <summary>
        /// A plain object is not serializable, and field initializers do not run on
        /// deserialization, so the lock object is created again after loading.
        /// </summary>
        [NonSerialized]
        private object _threadLocker = new object();

        private WorkingDirectory _workDirectory;
        /// <summary>
        /// the name of the temporary folder to use for this application
        /// </summary>
        public WorkingDirectory WorkDirectory
        {
            get
            {
                lock (_threadLocker)
                {
                    if (_workDirectory == null)
                    {
                        // The first read of an unset directory raises PropertyChanged, which marks
                        // ConfigChanged, so merely reading can mark the set changed.
                        SetOptionsProperty(ref _workDirectory, new WorkingDirectory { TopLevelWorkingFolderName = "prirenix" });
                    }

                    return _workDirectory;
                }
            }

            // The setter does not take the lock. Assigning null makes the next read create a new
            // default.
            set { SetOptionsProperty(ref _workDirectory, value); }
        }

        [OnDeserialized]
        // ReSharper disable once UnusedParameter.Local
        private void OnDeserializedMethod(StreamingContext context)
        {
            // make sure the class has a locking object after deserialization
            _threadLocker = new object();
        }
    }
}
