using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace MCAutoQueue
{
    /// <summary>
    /// Saved and loaded with XmlSerializer, which uses the parameterless constructor and the public
    /// setters.
    /// </summary>
    [Serializable()]
    public class ProcessorSetting : INotifyPropertyChanged

    {
        /// <summary>
        /// C# picks this constructor for new ProcessorSetting() over the all-optional overload. Its
        /// timeout is read from Program.Options, so those options must be loaded before
        /// construction.
        /// </summary>
        public ProcessorSetting()
        {
            this.Name = null;
            this.Command = null;
            this.Argument = "[Filename]";
            this.MCStyle = false;
            this.Timeout = this.DefaultTimeout;
            this.UpdateField = true;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one defaults the timeout to a fixed 30 and
        /// ignores Program.Options.DefaultTimeout.
        /// </summary>
        public ProcessorSetting(string name = null, string command = null, string argument = "[Filename]", bool mcStyleArgument = false, int timeout = 30, bool updateField = true)
        {
            this.Name = name;
            this.UpdateField = updateField;
            this.Command = command;
            this.Argument = argument;
            this.MCStyle = mcStyleArgument;
            this.Timeout = timeout;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Display name of the processor
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set
            {
                // Null and empty are stored as given, and other values are trimmed. Setting " x "
                // when Name is already "x" therefore raises no change.
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                this.SetProperty(ref this._name, value);
            }
        }

        /// <summary>
        /// The command (typically an executeable) to run with the processor
        /// </summary>
        public string Command
        {
            get { return this._command; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                this.SetProperty(ref this._command, value);
            }
        }

        /// <summary>
        /// Arguments to post into the processor
        /// </summary>
        public string Argument
        {
            get { return this._argument; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                this.SetProperty(ref this._argument, value);
            }
        }

        /// <summary>
        /// Use MC-Style template filling or .NET token replacement of each field
        /// </summary>
        public bool MCStyle
        {
            get { return this._mcStyle; }
            set
            {
                this.SetProperty(ref this._mcStyle, value);
            }
        }

        /// <summary>
        /// Update the processor field via processor run
        /// </summary>
        public bool UpdateField
        {
            get { return this._updateField; }
            set
            {
                this.SetProperty(ref this._updateField, value);
            }
        }

        /// <summary>
        /// Timeout the processor if it runs longer then the defined time.
        /// </summary>
        public int Timeout
        {
            // The value is in minutes. 0 means no limit, and Processor rejects a negative value
            // unless timeouts are disabled.
            get { return this._timeout; }
            set
            {
                this.SetProperty(ref this._timeout, value);
            }
        }

        /// <summary>
        /// Get the default timeout if users wish to configure their own defaults
        /// </summary>
        [XmlIgnore]
        private int DefaultTimeout { get { return (Program.Options.DefaultTimeout > 0) ? Program.Options.DefaultTimeout : 30; } }

        /// <summary>
        /// Get if the processor has a duplicate name to another
        /// </summary>
        [XmlIgnore]
        public bool DuplicateNameInList
        {
            // Marked XmlIgnore, so this flag is never saved with the settings.
            get { return this._duplicateNameInList; }
            set
            {
                this.SetProperty(ref this._duplicateNameInList, value);
            }
        }

        private string _name;
        private string _command;
        private string _argument;
        private bool _mcStyle;
        private int _timeout;
        private bool _updateField;
        private bool _duplicateNameInList;

        /// <summary>
        /// Same change-only notification as in Processor.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }
    }
}
