using JetBrains.Annotations;
using NLog;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// base class for options with settings persistence and NotifyPropertyChanged support.
    /// inherited classes should remove any public setters that do not cause ConfigChanged to be set true
    /// </summary>
    public class OptionCore : IOptionCore
    {
        /// <summary>
        /// The field is static, so every OptionCore instance shares one flag, but PropertyChanged
        /// is raised only on the instance whose setter changed it.
        /// </summary>
        private static bool _configChanged;
        public virtual bool ConfigChanged
        {
            get { return _configChanged; }
            set { SetOptionsProperty(ref _configChanged, value); }
        }

        /// <summary>
        /// performs an upgrade on the user settings if necessary
        /// </summary>
        protected void UpdateSettings()
        {
            // Upgrade runs only while the stored flag is set. Clearing and saving the flag keeps
            // it from running again on later loads.
            if (Properties.Settings.Default.UpdateSettings)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigning an equal value neither writes the field nor raises the event. CallerMemberName
        /// supplies the calling property's name as the event name. Copying the delegate to a local
        /// keeps a handler that unsubscribes concurrently from causing a null invoke.
        /// </summary>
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
            // The sender is passed through unchanged, so a forwarded child event can name any
            // sender.
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(sender, e);
            }
        }
        #endregion
    }
}
