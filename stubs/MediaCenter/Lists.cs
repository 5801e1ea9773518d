// Stands in for J. River Media Center: its lists of playlists, files and fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MediaCenter;

namespace MediaCenterStandIn {
    /// <summary>
    /// The playlists, by their full path with groups (e.g. "Utility\MCAutoQueue").
    /// </summary>
    internal class Playlists : IMJPlaylistsAutomation {
        private readonly List<string> _paths;

        public Playlists(List<string> paths) {
            _paths = paths;
        }

        public int GetNumberPlaylists() {
            return _paths.Count;
        }

        public IMJPlaylistAutomation GetPlaylist(int nPlaylist) {
            return new Playlist(_paths[nPlaylist]);
        }
    }

    /// <summary>
    /// A playlist: Name is the last part of its full path, Path the groups before it.
    /// </summary>
    internal class Playlist : IMJPlaylistAutomation {
        private readonly string _fullPath;

        public Playlist(string fullPath) {
            _fullPath = fullPath;
        }

        public string Name {
            get { return _fullPath.Substring(_fullPath.LastIndexOf('\\') + 1); }
            set { throw new NotSupportedException(); }
        }

        public string Path {
            get { return _fullPath.LastIndexOf('\\') < 0 ? "" : _fullPath.Substring(0, _fullPath.LastIndexOf('\\')); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The playlist's files as they are now.
        /// </summary>
        public IMJFilesAutomation GetFiles() {
            return new Files(Library.Read(root => root.Elements("Playlist")
                .Where(p => (string) p.Attribute("Path") == _fullPath).Elements("FileKey")
                .Select(k => (int) k).Where(k => Library.FindFile(root, k) != null).ToList()));
        }
    }

    internal class Files : IMJFilesAutomation {
        private readonly List<int> _keys;

        public Files(List<int> keys) {
            _keys = keys;
        }

        public int GetNumberFiles() {
            return _keys.Count;
        }

        public IMJFileAutomation GetFile(int nFile) {
            return new MediaFile(_keys[nFile]);
        }

        public void AddFile(string strFilename) { throw new NotSupportedException(); }
        public void AddFileByKey(int nKey) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The library's fields: the built-in ones and every field a file holds.
    /// </summary>
    internal class Fields : IMJFieldsAutomation {
        private readonly List<string> _names;

        public Fields(List<string> names) {
            _names = names;
        }

        public int GetNumberFields() {
            return _names.Count;
        }

        public IMJFieldAutomation GetField(int nField) {
            return new Field(_names[nField]);
        }
    }

    internal class Field : IMJFieldAutomation {
        private readonly string _name;

        public Field(string name) {
            _name = name;
        }

        public string GetName(bool bFormatted) {
            return _name;
        }
    }
}
