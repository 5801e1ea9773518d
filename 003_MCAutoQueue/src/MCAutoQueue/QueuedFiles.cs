using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MCnet.COM;
using MediaCenter;

namespace MCAutoQueue
{
    /// <summary>
    /// The queue: the files of the playlist in AQConfig, and their processing. Building and processing run off the
    /// window's thread; PropertyChanged and the List's changes come on the thread that started them.
    /// </summary>
    public class QueuedFiles : INotifyPropertyChanged
    {
        public enum QueueStatus
        {
            Uninitialized,
            Initializing,
            Ready,
            Playlist_Error,
            Item_Error,
            Processing,
            Complete,
            Failed
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The queue settings; setting them builds the queue again.
        /// </summary>
        public AQSettings AQConfig
        {
            get { return this._aqConfig; }
            set
            {
                if (this.SetProperty(ref this._aqConfig, value))
                    BuildQueue();
            }
        }

        public QueueStatus Status
        {
            get { return this._status; }
            private set { this.SetProperty(ref this._status, value); }
        }

        /// <summary>
        /// Error text of the last build, or null.
        /// </summary>
        public string StatusMessage
        {
            get { return this._statusMessage; }
            private set { this.SetProperty(ref this._statusMessage, value); }
        }

        public int PlaylistCount
        {
            get { return this._playlistCount; }
            private set { this.SetProperty(ref this._playlistCount, value); }
        }

        public int ProcessTotalItems
        {
            get { return this._processTotalItems; }
            private set { this.SetProperty(ref this._processTotalItems, value); }
        }

        /// <summary>
        /// The row (from 1) being processed.
        /// </summary>
        public int ProcessCurrentItem
        {
            get { return this._processCurrentItem; }
            private set { this.SetProperty(ref this._processCurrentItem, value); }
        }

        /// <summary>
        /// Set to stop the queue once the running item finishes.
        /// </summary>
        public bool ProcessCancel { get; set; }

        /// <summary>
        /// The queued files; the one list the grid is bound to, refilled by each build.
        /// </summary>
        public BindingList<QueuedFile> List { get; } = new BindingList<QueuedFile>();

        private AQSettings _aqConfig;
        private QueueStatus _status;
        private string _statusMessage;
        private int _playlistCount;
        private int _processTotalItems;
        private int _processCurrentItem;

        public async void BuildQueue()
        {
            AQSettings config = this.AQConfig;
            this.StatusMessage = null;
            this.Status = QueueStatus.Initializing;
            List<QueuedFile> files = null;
            try
            {
                files = await Task.Run(() => ReadPlaylist(config));
                if (files == null)
                    this.StatusMessage = "The playlist " + config.QueuePlaylistPath + " does not exist in Media Center.";
            }
            catch (Exception ex)
            {
                this.StatusMessage = "Unable to build the queue: " + ex.Message;
            }
            this.List.Clear();
            foreach (QueuedFile file in files ?? new List<QueuedFile>())
                this.List.Add(file);
            this.PlaylistCount = this.List.Count;
            if (files == null)
                this.Status = QueueStatus.Playlist_Error;
            else if (files.Any(f => f.Status == QueuedFile.QueueFileStatus.Processor_Missing))
                this.Status = QueueStatus.Item_Error;
            else
                this.Status = QueueStatus.Ready;
        }

        private static List<QueuedFile> ReadPlaylist(AQSettings config)
        {
            IMJPlaylistAutomation playlist = config.QueuePlaylist;
            if (playlist == null)
                return null;
            // A file whose field is empty has nothing queued (the field is cleared once it is processed)
            return MCCore.GetMCFileList(playlist.GetFiles()).Select(f => new QueuedFile(config, f))
                .Where(f => f.ProcessorField.Length > 0).ToList();
        }

        /// <summary>
        /// Runs each Ready file in turn. Ends Complete, or Failed when a file failed; after a cancel the files not
        /// run stay queued, the queue is Ready again and AutoRun is off.
        /// </summary>
        public async void ProcessQueue()
        {
            this.ProcessCancel = false;
            this.ProcessCurrentItem = 0;
            this.ProcessTotalItems = this.List.Count;
            this.Status = QueueStatus.Processing;
            for (int index = 0; index < this.List.Count && !this.ProcessCancel; index++)
            {
                QueuedFile file = this.List[index];
                this.ProcessCurrentItem = index + 1;
                if (file.Status != QueuedFile.QueueFileStatus.Ready)
                    continue;
                file.Status = QueuedFile.QueueFileStatus.Processing;
                bool success = await Task.Run(() => file.Run());
                file.Status = success ? QueuedFile.QueueFileStatus.Complete : QueuedFile.QueueFileStatus.Failed;
            }
            if (this.List.Any(f => f.Status == QueuedFile.QueueFileStatus.Ready))
            {
                Program.Options.AutoRunOptions.AutoRun = false;
                this.Status = QueueStatus.Ready;
            }
            else if (this.List.Any(f => f.Status == QueuedFile.QueueFileStatus.Failed))
                this.Status = QueueStatus.Failed;
            else
                this.Status = QueueStatus.Complete;
        }

        private bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
            return true;
        }
    }
}
