using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace prirenix.Common.Options
{
    /// <summary>
    /// Implementation of the OptionSetList that provides properties for the StandardOptions.
    /// </summary>
    [Serializable]
    class StandardOptions : OptionSetList
    {
        public AutoRunOptions AutoRunOptions
        {
            get
            {
                // Unnamed sets are stored under their type name, which equals this constant. An
                // entry of another type stored under this name makes the cast throw.
                if (ContainsKey(StandardOptionSets.AutoRunOptions))
                {
                    return (AutoRunOptions)this[StandardOptionSets.AutoRunOptions];
                }

                // if the key doesn't exist, create it
                var autoRunOptions = new AutoRunOptions();

                // add event handlers
                autoRunOptions.PropertyChanged += StandardOptionSets_PropertyChanged;
                
                // add the new options to the list
                Add(autoRunOptions);

                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.AutoRunOptions));
                
                // return the new options
                return autoRunOptions;
            }

            set
            {
                // replace or add the option
                Add(value);
                
                // add the event handler
                value.PropertyChanged += StandardOptionSets_PropertyChanged;
                
                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.AutoRunOptions));
            }
        }

        public LoggerOptions LoggerOptions
        {
            get
            {
                if (ContainsKey(StandardOptionSets.LoggerOptions))
                {
                    return (LoggerOptions)this[StandardOptionSets.LoggerOptions];
                }

                // if the key doesn't exist, create it
                var options = new LoggerOptions();

                // add event handlers
                options.PropertyChanged += StandardOptionSets_PropertyChanged;

                // add the new options to the list
                Add(options);

                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.LoggerOptions));

                // return the new options
                return options;
            }

            set
            {
                // replace or add the option
                Add(value);

                // add the event handler
                value.PropertyChanged += StandardOptionSets_PropertyChanged;

                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.LoggerOptions));
            }
        }

        public StorageOptions StorageOptions
        {
            get
            {
                if (ContainsKey(StandardOptionSets.StorageOptions))
                {
                    return (StorageOptions)this[StandardOptionSets.StorageOptions];
                }

                // if the key doesn't exist, create it
                var storageOptions = new StorageOptions();

                // add event handlers
                storageOptions.PropertyChanged += StandardOptionSets_PropertyChanged;

                // add the new options to the list
                Add(storageOptions);

                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.StorageOptions));

                // return the new value
                return storageOptions;
            }

            set
            {
                // replace or add the option
                Add(value);

                // add the event handler
                value.PropertyChanged += StandardOptionSets_PropertyChanged;

                // notify subscribers about the update
                OnPropertyChanged(this, new PropertyChangedEventArgs(StandardOptionSets.StorageOptions));
            }
        }

        public StandardOptions()
        {
            // init all the properties
            AutoRunOptions = new AutoRunOptions();
            LoggerOptions = new LoggerOptions();
            StorageOptions = new StorageOptions();
            
            // subscibe to the necessary events
            InitEvents();
        }

        private void InitEvents()
        {
            // This self-subscription is filtered by the handler's sender test, so it does not
            // re-raise this object's own events.
            PropertyChanged += StandardOptionSets_PropertyChanged;
            // the setters have already subscribed the sets when constructing; each is subscribed once
            AutoRunOptions.PropertyChanged -= StandardOptionSets_PropertyChanged;
            AutoRunOptions.PropertyChanged += StandardOptionSets_PropertyChanged;
            LoggerOptions.PropertyChanged -= StandardOptionSets_PropertyChanged;
            LoggerOptions.PropertyChanged += StandardOptionSets_PropertyChanged;
            StorageOptions.PropertyChanged -= StandardOptionSets_PropertyChanged;
            StorageOptions.PropertyChanged += StandardOptionSets_PropertyChanged;
        }

        private void StandardOptionSets_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // its own events are not raised again, which would recurse without end
            if (sender != this)
            {
                // A child change is re-raised with this object as sender, so
                // OptionSet_PropertyChanged marks this object changed, unless the child property
                // is ConfigChanged. Subscribers also receive the same change through
                // OptionSets_PropertyChanged with the child as sender.
                OnPropertyChanged(this, e);
            }
        }


        [OnDeserialized]
        // ReSharper disable once UnusedParameter.Local
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The events are not serialized, so the subscriptions in InitEvents are made afresh
            // after loading.
            InitEvents();
        }
    }
}
