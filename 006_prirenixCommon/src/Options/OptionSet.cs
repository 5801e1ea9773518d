using JetBrains.Annotations;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace prirenix.Common.Options
{
    /// <summary>
    /// base class for an OptionSet with built-in serialization, persistence, and NotifyPropertyChanged support.
    /// inherited classes should remove any public setters that do not cause ConfigChanged to be set true
    /// </summary>
    /// <remarks>
    /// OptionSet Change is defined as user-facing changes not OptionsCore-type Changes (saving & loading)
    /// This prevents events from firing when the program is first loaded and values are loading from disk.
    /// </remarks>
    [Serializable]
    public abstract class OptionSet : IOptionSet
    {
        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();

        private string _name;
        /// <summary>
        /// The name assigned to the OptionSet as keyed in the OptionsList
        /// </summary>
        public string Name
        {
            get
            {
                // An unnamed set is keyed by its class name, for example "TestOptions1".
                // StandardOptions looks up sets it added unnamed by constants equal to their type
                // names.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = GetType().Name;
                }

                return _name;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", @"Name cannot be null or empty.");
                }

                // Reading Name here may first store the type name, if none has been set yet.
                ClassLogger.Debug("Renaming OptionSet {0} to: {1}", Name, value);
                // A rename raises PropertyChanged, which marks ConfigChanged. An OptionSetList
                // looks sets up by their current Name, so a renamed set is found under the new
                // name only.
                SetOptionsProperty(ref _name, value);
            }
        }

        /// <summary>
        /// This can be used to handle changes between versions as users may elect to keep OptionsSets serialized on disk.
        /// </summary>
        /// <remarks>Inherited classes should note what each value means.</remarks>
        public int OptionsVersion
        {
            get { return _optionsVersion; }
            // This bypasses SetOptionsProperty, so a version change raises no event and does not
            // set ConfigChanged. The value is serialized along with the set.
            protected set { _optionsVersion = value; }
        }

        /// <summary>
        /// The flag is not serialized, so a set loaded from disk starts unchanged.
        /// </summary>
        [NonSerialized]
        private bool _configChanged;
        public virtual bool ConfigChanged
        {
            get { return _configChanged; }
            set { SetOptionsProperty(ref _configChanged, value); }
        }

        /// <summary>
        /// the version of the option set - used to keep track of how the class has changed
        /// should be set by inheritor
        /// </summary>
        private int _optionsVersion = 1;

        /// <summary>
        /// The class subscribes to its own event so that every property change except ConfigChanged
        /// marks the set changed.
        /// </summary>
        protected OptionSet()
        {
            InitEvents();
        }

        [OnDeserialized]
        // ReSharper disable once UnusedParameter.Local
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Deserialization does not run constructors, and the event is not serialized. The
            // self-subscription must therefore be redone here, or changes made after a Load would
            // never set ConfigChanged.
            InitEvents();
        }

        /// <summary>
        /// Save this object to disk
        /// </summary>
        /// <param name="saveFile"></param>
        public void Save(FileInfo saveFile)
        {
            // since this is a serializable object, just save it
            if (saveFile == null)
            {
                throw new ArgumentNullException(@"saveFile");
            }

            // FileInfo.Directory is null for a root path. An existing file is overwritten by
            // File.Create, but a missing folder is not created.
            if (saveFile.Directory == null)
            {
                throw new ArgumentException(@"The file provided does not have a valid parent folder.", @"saveFile");
            }

            using (var fs = File.Create(saveFile.FullName))
            {
                var bf = new BinaryFormatter();
                // The whole object graph is written. Event handlers are excluded because the
                // events are marked NonSerialized.
                bf.Serialize(fs, this);
            }
        }

        /// <summary>
        /// Read the provided file and reload the object from disk
        /// </summary>
        /// <param name="loadFile"></param>
        /// <returns>
        /// Null if the file could not be read.
        /// </returns>
        public static OptionSet Load(FileInfo loadFile)
        {
            if (loadFile == null)
            {
                throw new ArgumentNullException(@"loadFile");
            }

            // A missing file throws rather than returning null. Only an IOException while reading
            // gives null; a serialization error, or a file holding another type (which fails the
            // cast), propagates.
            if (!File.Exists(loadFile.FullName))
            {
                throw new ArgumentException(@"The file provided does not exist on disk.", @"loadFile");
            }

            try
            {
                using (var fs = File.OpenRead(loadFile.FullName))
                {
                    var bf = new BinaryFormatter();
                    return (OptionSet)bf.Deserialize(fs);
                }
            }
            catch (IOException)
            {
                return null;
            }
        }

        #region save/load options
        // An OptionSet without saved settings keeps its values; a subclass with saved settings overrides these.
        public virtual void LoadSettings()
        {
        }

        public virtual void SaveSettings()
        {
        }
        #endregion

        #region property changed information and events

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void SetOptionsProperty<T>(ref T field, T value, [CallerMemberName]string name = "")
        {
            // field variable is already set - we just need to check if we should send events down the line
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                var eh = PropertyChanged;
                if (eh != null)
                {
                    eh.Invoke(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender in the event.</param>
        /// <param name="e">The PropertyChangedEventArgs object containing the event data.</param>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(sender, e);
            }
        }

        private void InitEvents()
        {
            PropertyChanged += OptionSet_PropertyChanged;
        }

        /// <summary>
        /// The sender test skips events forwarded with a child as sender, so an OptionSetList is
        /// not marked changed by its children's properties through this handler.
        /// </summary>
        private void OptionSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ConfigChanged's own event is skipped, so that the flag can be cleared after saving
            if (sender == this && e.PropertyName != "ConfigChanged")
            {
                // Setting ConfigChanged raises its own event, which the name test ignores, so this
                // does not recurse.
                ConfigChanged = true;
            }
        }

        #endregion
    }
}
