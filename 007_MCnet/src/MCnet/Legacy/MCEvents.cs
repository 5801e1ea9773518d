/*
 * Turns automation notifications, delivered as three strings, into typed .NET events. OnMCEvent
 * filters on the first string, matches the trimmed second one against a fixed set of notification
 * names, builds an args object holding the name and usually the third string, and passes it to the
 * matching protected raiser. Each raiser invokes its event only when it has subscribers.
 * EventInstance lazily casts MCCore.Instance to MCAutomation and caches it.
 */
using System;
using MediaCenter;
using NLog;

namespace MCnet.Legacy {
    public partial class MCEvents {
        /// <summary>
        /// Stays null until EventInstance is first read; once set, it is reused for the life of
        /// this object.
        /// </summary>
        private MCAutomation _eventsInstance;

        /// <summary>
        /// Runs InitializeMCEvents during construction, so its setup exists before any caller can
        /// subscribe.
        /// </summary>
        public MCEvents() {
            InitializeMCEvents();
        }

        /// <summary>
        /// MCCore.Instance is read only on first access; the explicit cast throws if that object
        /// cannot be treated as MCAutomation.
        /// </summary>
        public MCAutomation EventInstance {
            get {
                if (_eventsInstance == null) _eventsInstance = (MCAutomation) MCCore.Instance;
                return _eventsInstance;
            }
        }

        /// <summary>
        /// Play-state events carry PlayStateChangedEventArgs, with the notification's third string
        /// as OptionalParameter.
        /// </summary>
        public event EventHandler<PlayStateChangedEventArgs> TrackChanged;
        public event EventHandler<PlayStateChangedEventArgs> PlayerStateChanged;
        public event EventHandler<PlayStateChangedEventArgs> VolumeChanged;
        /// <summary>
        /// Playlist events carry PlaylistChangedEventArgs, again with the third string as
        /// OptionalParameter.
        /// </summary>
        public event EventHandler<PlaylistChangedEventArgs> PlaylistAdded;
        public event EventHandler<PlaylistChangedEventArgs> PlaylistInfoChanged;
        public event EventHandler<PlaylistChangedEventArgs> PlaylistFilesChanged;
        public event EventHandler<PlaylistChangedEventArgs> PlaylistRemoved;
        public event EventHandler<PlaylistChangedEventArgs> PlaylistPropertiesChanged;
        /// <summary>
        /// These three use the base MCCEventArgs directly.
        /// </summary>
        public event EventHandler<MCCEventArgs> PlaylistCollectionChanged;
        public event EventHandler<MCCEventArgs> SkinChanged;
        public event EventHandler<MCCEventArgs> EQChanged;

        /// <summary>
        /// Copying the delegate to a local before the null check means a handler removed on another
        /// thread between check and call can't cause a NullReferenceException; every raiser below
        /// repeats this pattern.
        /// </summary>
        protected virtual void OnTrackChanged(PlayStateChangedEventArgs e) {
            var handler = TrackChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlayerStateChanged(PlayStateChangedEventArgs e) {
            var handler = PlayerStateChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnVolumeChanged(PlayStateChangedEventArgs e) {
            var handler = VolumeChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistAdded(PlaylistChangedEventArgs e) {
            var handler = PlaylistAdded;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistInfoChanged(PlaylistChangedEventArgs e) {
            var handler = PlaylistInfoChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistFilesChanged(PlaylistChangedEventArgs e) {
            var handler = PlaylistFilesChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistRemoved(PlaylistChangedEventArgs e) {
            var handler = PlaylistRemoved;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistPropertiesChanged(PlaylistChangedEventArgs e) {
            var handler = PlaylistPropertiesChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlaylistCollectionChanged(MCCEventArgs e) {
            var handler = PlaylistCollectionChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnSkinChanged(MCCEventArgs e) {
            var handler = SkinChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnEQChanged(MCCEventArgs e) {
            var handler = EQChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Events whose first string differs in any way, including surrounding whitespace, are
        /// ignored; only the second string is trimmed. A null second string makes Trim throw once
        /// the first matches. Unknown names fall through the switch and raise nothing. Example:
        /// ("MJEvent type: MCCommand", " MCC: NOTIFY_SKIN_CHANGED ", x) raises SkinChanged with
        /// MCCommand "NOTIFY_SKIN_CHANGED", and x is dropped.
        /// </summary>
        private void OnMCEvent(string eventData1, string eventData2, string eventData3) {
            if (eventData1 == "MJEvent type: MCCommand") {
                // Each case stores its label minus the "MCC: " prefix as MCCommand.
                switch (eventData2.Trim()) {
                    case "MCC: NOTIFY_TRACK_CHANGE":
                        var trackChangedArgs = new PlayStateChangedEventArgs();
                        trackChangedArgs.MCCommand = "NOTIFY_TRACK_CHANGE";
                        trackChangedArgs.OptionalParameter = eventData3;
                        OnTrackChanged(trackChangedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYERSTATE_CHANGE":
                        var playerStateChangedArgs = new PlayStateChangedEventArgs();
                        playerStateChangedArgs.MCCommand = "NOTIFY_PLAYERSTATE_CHANGE";
                        playerStateChangedArgs.OptionalParameter = eventData3;
                        OnPlayerStateChanged(playerStateChangedArgs);
                        break;
                    case "MCC: NOTIFY_VOLUME_CHANGED":
                        var volumeChangedArgs = new PlayStateChangedEventArgs();
                        volumeChangedArgs.MCCommand = "NOTIFY_VOLUME_CHANGED";
                        volumeChangedArgs.OptionalParameter = eventData3;
                        OnVolumeChanged(volumeChangedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYLIST_ADDED":
                        var playlistAddedArgs = new PlaylistChangedEventArgs();
                        playlistAddedArgs.MCCommand = "NOTIFY_PLAYLIST_ADDED";
                        playlistAddedArgs.OptionalParameter = eventData3;
                        OnPlaylistAdded(playlistAddedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYLIST_INFO_CHANGED":
                        var playlistInfoChangedArgs = new PlaylistChangedEventArgs();
                        playlistInfoChangedArgs.MCCommand = "NOTIFY_PLAYLIST_INFO_CHANGED";
                        playlistInfoChangedArgs.OptionalParameter = eventData3;
                        OnPlaylistInfoChanged(playlistInfoChangedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYLIST_FILES_CHANGED":
                        var playlistFilesChangedArgs = new PlaylistChangedEventArgs();
                        playlistFilesChangedArgs.MCCommand = "NOTIFY_PLAYLIST_FILES_CHANGED";
                        playlistFilesChangedArgs.OptionalParameter = eventData3;
                        OnPlaylistFilesChanged(playlistFilesChangedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYLIST_REMOVED":
                        var playlistRemovedArgs = new PlaylistChangedEventArgs();
                        playlistRemovedArgs.MCCommand = "NOTIFY_PLAYLIST_REMOVED";
                        playlistRemovedArgs.OptionalParameter = eventData3;
                        OnPlaylistRemoved(playlistRemovedArgs);
                        break;
                    case "MCC: NOTIFY_PLAYLIST_PROPERTIES_CHANGED":
                        var playlistPropertiesChangedArgs = new PlaylistChangedEventArgs();
                        playlistPropertiesChangedArgs.MCCommand = "NOTIFY_PLAYLIST_PROPERTIES_CHANGED";
                        playlistPropertiesChangedArgs.OptionalParameter = eventData3;
                        OnPlaylistPropertiesChanged(playlistPropertiesChangedArgs);
                        break;
                    // This case and the skin case ignore eventData3, leaving OptionalParameter
                    // null; the EQ case passes it along.
                    case "MCC: NOTIFY_PLAYLIST_COLLECTION_CHANGED":
                        var playlistCollectionChangedArgs = new MCCEventArgs();
                        playlistCollectionChangedArgs.MCCommand = "NOTIFY_PLAYLIST_COLLECTION_CHANGED";
                        OnPlaylistCollectionChanged(playlistCollectionChangedArgs);
                        break;
                    case "MCC: NOTIFY_SKIN_CHANGED":
                        var skinChangedArgs = new MCCEventArgs();
                        skinChangedArgs.MCCommand = "NOTIFY_SKIN_CHANGED";
                        OnSkinChanged(skinChangedArgs);
                        break;
                    case "MCC: NOTIFY_EQ_CHANGED":
                        var eqChangedArgs = new MCCEventArgs();
                        eqChangedArgs.MCCommand = "NOTIFY_EQ_CHANGED";
                        eqChangedArgs.OptionalParameter = eventData3;
                        OnEQChanged(eqChangedArgs);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Adds no members; the separate type lets handler signatures tell play-state notifications
    /// apart from playlist ones at compile time.
    /// </summary>
    public class PlayStateChangedEventArgs : MCCEventArgs {
        public PlayStateChangedEventArgs() {
        }
    }

    /// <summary>
    /// Also adds no members; it marks playlist notifications.
    /// </summary>
    public class PlaylistChangedEventArgs : MCCEventArgs {
        public PlaylistChangedEventArgs() {
        }
    }

    /// <summary>
    /// Shared payload: MCCommand is the notification name without its "MCC: " prefix, and
    /// OptionalParameter is the raw third event string, or null where a case doesn't set it.
    /// </summary>
    public class MCCEventArgs : EventArgs {
        public string MCCommand { get; set; }
        public string OptionalParameter { get; set; }
    }
}
