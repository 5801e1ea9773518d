/*
 * Holds one queue's settings (the playlist path, the field to read, two flags and the processor
 * list) and reads and writes them as XML with one shared XmlSerializer. Each scalar property
 * raises PropertyChanged through SetProperty only when its value really changes. Any change to
 * ProcessorConfigs reruns a pass that marks every processor whose name repeats an earlier one.
 * Duplicate makes a copy by a serialize and deserialize round trip. QueuePlaylist is not stored:
 * it is looked up in Media Center from the path on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using MCnet.COM;
using MediaCenter;

namespace MCAutoQueue
{
    /// <summary>
    /// The settings of one queue (an .aqconfig file): which playlist, which field, and the processors.
    /// </summary>
    [Serializable()]
    public class AQSettings : INotifyPropertyChanged
    {
        public AQSettings()
        {
            // The list is created and hooked here, so the duplicate-name pass also runs for
            // processors that deserialization adds into this same list.
            this.ProcessorConfigs = new BindingList<ProcessorSetting>();
            this.ProcessorConfigs.ListChanged += ProcessorConfigs_ListChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The playlist's path in Media Center, such as Utility\MCAutoQueue.
        /// </summary>
        public string QueuePlaylistPath
        {
            get { return this._queuePlaylistPath; }
            set { this.SetProperty(ref this._queuePlaylistPath, value); }
        }

        /// <summary>
        /// The Media Center field whose value names the processor for a file.
        /// </summary>
        public string FieldToProcess
        {
            get { return this._fieldToProcess; }
            set { this.SetProperty(ref this._fieldToProcess, value); }
        }

        public bool MinimizeProcessors
        {
            get { return this._minimizeProcessors; }
            set { this.SetProperty(ref this._minimizeProcessors, value); }
        }

        public bool DisableProcessorTimeouts
        {
            get { return this._disableProcessorTimeouts; }
            set { this.SetProperty(ref this._disableProcessorTimeouts, value); }
        }

        public BindingList<ProcessorSetting> ProcessorConfigs { get; private set; }

        /// <summary>
        /// The playlist found in Media Center, or null when the path does not exist there.
        /// </summary>
        [XmlIgnore]
        public IMJPlaylistAutomation QueuePlaylist
        {
            // Each read asks Media Center again, and the result is not cached. A null or empty
            // path returns null without making that call.
            get { return string.IsNullOrEmpty(this.QueuePlaylistPath) ? null : MCCore.GetPlaylist(this.QueuePlaylistPath); }
        }

        private string _queuePlaylistPath;
        private string _fieldToProcess;
        private bool _minimizeProcessors;
        private bool _disableProcessorTimeouts;

        /// <summary>
        /// A deep copy, processors included.
        /// </summary>
        public AQSettings Duplicate()
        {
            // Only members that XmlSerializer writes are copied. QueuePlaylist is skipped by
            // XmlIgnore and rebuilt from the path, and handlers on the events are not carried
            // over.
            var stream = new MemoryStream();
            Serializer.Serialize(stream, this);
            // The stream must be rewound after writing, or deserialization would start reading at
            // its end.
            stream.Position = 0;
            return (AQSettings)Serializer.Deserialize(stream);
        }

        public static AQSettings LoadExampleSettings()
        {
            // The example processors are expected in a Processors folder under the application's
            // base directory.
            string processors = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Processors");
            var settings = new AQSettings { QueuePlaylistPath = "Utility\\MCAutoQueue", FieldToProcess = "MCAQ Process" };
            settings.ProcessorConfigs.Add(new ProcessorSetting("EchoTester", Path.Combine(processors, "EchoTester.exe")));
            settings.ProcessorConfigs.Add(new ProcessorSetting("EchoTesterLong", Path.Combine(processors, "EchoTesterLong.exe")));
            return settings;
        }

        public static AQSettings LoadSettingsFromFile(FileInfo file)
        {
            return LoadSettingsFromFile(file.FullName);
        }

        public static AQSettings LoadSettingsFromFile(string fileName)
        {
            // The file is closed even when deserialization throws, and the exception reaches the
            // caller.
            using (var stream = File.OpenRead(fileName))
            {
                return (AQSettings)Serializer.Deserialize(stream);
            }
        }

        public static void SaveSettingsToFile(AQSettings settings, FileInfo file)
        {
            SaveSettingsToFile(settings, file.FullName);
        }

        public static void SaveSettingsToFile(AQSettings settings, string fileName)
        {
            // Creates the target folder and any missing parents first, so a first save to the
            // default path in application data succeeds. File.Create then overwrites any existing
            // file.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            using (var stream = File.Create(fileName))
            {
                Serializer.Serialize(stream, settings);
            }
        }

        /// <summary>
        /// One serializer is built once for the type and reused by every load, save and Duplicate.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AQSettings));

        /// <summary>
        /// Keeps DuplicateNameInList current: only the first processor with a name is used.
        /// </summary>
        private void ProcessorConfigs_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The pass below sets DuplicateNameInList itself. A change to that property is skipped
            // here so the pass does not start itself again.
            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "DuplicateNameInList")
                return;
            // For the names A, B, A, null this gives false, false, true, false. Only later repeats
            // are flagged, and a null name is never flagged and never enters the set.
            var seen = new HashSet<string>();
            foreach (ProcessorSetting setting in this.ProcessorConfigs)
                setting.DuplicateNameInList = setting.Name != null && !seen.Add(setting.Name);
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            // Assigning an equal value raises no event.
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
