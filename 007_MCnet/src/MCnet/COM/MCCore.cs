using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MediaCenter;

namespace MCnet.COM {
    /// <summary>
    /// The connected Media Center and the library work done through its automation interfaces:
    /// playlists by their group path, fields, files, and the ingest steps (clone, stack, replace).
    /// </summary>
    public static class MCCore {
        /// <summary>
        /// Holds the key of the stack's top file on each file of a stack; the automation
        /// interfaces have no stacks of their own.
        /// </summary>
        private const string StackTopField = "MCnet-StackTop";

        /// <summary>
        /// The play statistics a stats-only copy takes over.
        /// </summary>
        private static readonly string[] StatsFields = { "Rating", "Number Plays", "Last Played", "Skip Count", "Last Skipped" };

        /// <summary>
        /// Fields that describe the file itself, which a copy never takes over.
        /// </summary>
        private static readonly string[] FileFields = { "Filename", "Media Type", StackTopField };

        /// <summary>
        /// Fields the user never wants copied; each new Ingester sets them.
        /// </summary>
        public static string[] CopyMetadataUserExceptFields { get; set; }

        /// <summary>
        /// The connected Media Center. Reading it attaches to (or launches) Media Center when needed.
        /// </summary>
        public static IMJAutomation Instance {
            get { return MCComConnector.Instance; }
        }

        /// <summary>
        /// Returns the playlist at a full path with its groups (e.g. "Utility\MCAutoQueue"), or null
        /// when there is none.
        /// </summary>
        public static IMJPlaylistAutomation GetPlaylist(string path) {
            IMJPlaylistsAutomation playlists = Instance.GetPlaylists();
            for (int i = 0; i < playlists.GetNumberPlaylists(); i++) {
                IMJPlaylistAutomation playlist = playlists.GetPlaylist(i);
                if (string.Equals(GetFullPath(playlist), path, StringComparison.OrdinalIgnoreCase)) {
                    return playlist;
                }
            }

            return null;
        }

        /// <summary>
        /// The full paths of all playlists, as GetPlaylist takes them.
        /// </summary>
        public static List<string> GetMCPlaylistNames() {
            IMJPlaylistsAutomation playlists = Instance.GetPlaylists();
            var names = new List<string>();
            for (int i = 0; i < playlists.GetNumberPlaylists(); i++) {
                names.Add(GetFullPath(playlists.GetPlaylist(i)));
            }

            return names;
        }

        /// <summary>
        /// The names of all library fields, as IMJFileAutomation.Get takes them.
        /// </summary>
        public static List<string> GetAllFields() {
            IMJFieldsAutomation fields = Instance.GetFields();
            var names = new List<string>();
            for (int i = 0; i < fields.GetNumberFields(); i++) {
                names.Add(fields.GetField(i).GetName(false));
            }

            return names;
        }

        /// <summary>
        /// The files of a file list, taken up front so that removing files while going through them
        /// skips none.
        /// </summary>
        public static IEnumerable<IMJFileAutomation> GetMCFileList(IMJFilesAutomation files) {
            var list = new List<IMJFileAutomation>();
            for (int i = 0; i < files.GetNumberFiles(); i++) {
                list.Add(files.GetFile(i));
            }

            return list;
        }

        /// <summary>
        /// True when the library is kept on a server (its path is a URL or a UNC path).
        /// </summary>
        public static bool IsNetworkLibrary() {
            Uri uri;
            return Uri.TryCreate(GetLibraryPath(), UriKind.Absolute, out uri) && (uri.IsUnc || !uri.IsFile);
        }

        /// <summary>
        /// True when the library holds the file. Media Center hands out an empty file (no Filename)
        /// for one it does not hold.
        /// </summary>
        public static bool IsFileImported(string filename) {
            IMJFileAutomation file = Instance.GetFile(filename);
            return file != null && !string.IsNullOrEmpty(file.Filename);
        }

        /// <summary>
        /// Copies the library (its file, or the files of its folder) beside itself, stamped with the time.
        /// </summary>
        public static void BackupLibrary() {
            string path = GetLibraryPath();
            string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            if (File.Exists(path)) {
                File.Copy(path, path + "." + stamp + ".bak");
                return;
            }

            string backup = path.TrimEnd('\\', '/') + " Backup " + stamp;
            Directory.CreateDirectory(backup);
            foreach (string file in Directory.GetFiles(path)) {
                File.Copy(file, Path.Combine(backup, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// True when the field holds 1 or true.
        /// </summary>
        public static bool GetBooleanField(IMJFileAutomation file, string field) {
            string value = file.Get(field, false);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Imports the new file when the library does not hold it yet and copies the old file's
        /// field values onto it: all fields, or only the play statistics; never the file's own
        /// fields or the user's exception fields. Returns the new file.
        /// </summary>
        public static IMJFileAutomation CopyFileMetadata(IMJFileAutomation oldFile, string newFilename, bool statsOnly) {
            IMJFileAutomation newFile = ImportFile(newFilename);
            IEnumerable<string> except = FileFields.Concat(CopyMetadataUserExceptFields ?? new string[0]);
            foreach (string field in (statsOnly ? StatsFields.ToList() : GetAllFields()).Except(except, StringComparer.OrdinalIgnoreCase)) {
                string value = oldFile.Get(field, false);
                if (!string.IsNullOrEmpty(value)) {
                    newFile.Set(field, value);
                }
            }

            return newFile;
        }

        /// <summary>
        /// Imports the new file and stacks it with the old file: as the stack's new top, or below the
        /// old file's top (the old file itself when it is in no stack yet). Returns the new file.
        /// </summary>
        public static IMJFileAutomation AddFileToStack(IMJFileAutomation oldFile, string newFilename, bool asTop) {
            IMJFileAutomation newFile = ImportFile(newFilename);
            IMJFileAutomation oldTop = GetStackTop(oldFile) ?? oldFile;
            string topKey = (asTop ? newFile : oldTop).GetKey().ToString();
            oldTop.Set(StackTopField, topKey);
            oldFile.Set(StackTopField, topKey);
            newFile.Set(StackTopField, topKey);
            return newFile;
        }

        /// <summary>
        /// Returns the top file of the file's stack (the file itself when it is the top), or null when
        /// the file is in no stack. A top that was later stacked under a new top leads on to it.
        /// </summary>
        public static IMJFileAutomation GetStackTop(IMJFileAutomation file) {
            int key;
            if (!int.TryParse(file.Get(StackTopField, false), out key)) {
                return null;
            }

            IMJFileAutomation top = Instance.GetFileByKey(key);
            if (top == null || string.IsNullOrEmpty(top.Filename)) {
                return null;
            }

            return top.GetKey() == file.GetKey() ? top : GetStackTop(top) ?? top;
        }

        /// <summary>
        /// Puts the new file in the old file's place: the old library entry keeps its key, fields and
        /// playlists and takes the new filename; a separate entry of the new file leaves the library.
        /// Unless overrideTypeMatching is set, both files must be of the same media type. Returns the
        /// entry, which now names the new file.
        /// </summary>
        public static IMJFileAutomation ReplaceFile(IMJFileAutomation oldFile, string newFilename, bool deleteOld,
            bool overrideTypeMatching = false) {
            string oldFilename = oldFile.Filename;
            bool imported = IsFileImported(newFilename);
            IMJFileAutomation newFile = ImportFile(newFilename);
            string oldType = oldFile.Get("Media Type", false), newType = newFile.Get("Media Type", false);
            if (!overrideTypeMatching && !string.Equals(oldType, newType, StringComparison.OrdinalIgnoreCase)) {
                // An entry imported only to learn the new file's type leaves again.
                if (!imported) {
                    newFile.SilentDeleteFile();
                }

                throw new InvalidOperationException("The new file's media type (" + newType + ") does not match the old file's (" +
                    oldType + "): " + newFilename);
            }

            if (newFile.GetKey() != oldFile.GetKey()) {
                newFile.SilentDeleteFile();
            }

            oldFile.Filename = newFilename;
            if (deleteOld && File.Exists(oldFilename)) {
                File.Delete(oldFilename);
            }

            return oldFile;
        }

        /// <summary>
        /// ReplaceFile with the old file's name under the new extension (e.g. ".mkv").
        /// </summary>
        public static IMJFileAutomation ReplaceFileExtension(IMJFileAutomation oldFile, string extension, bool deleteOld, bool overrideTypeMatching) {
            return ReplaceFile(oldFile, Path.ChangeExtension(oldFile.Filename, extension), deleteOld, overrideTypeMatching);
        }

        private static string GetFullPath(IMJPlaylistAutomation playlist) {
            // Path is the playlist's group path; a playlist outside any group has none.
            return string.IsNullOrEmpty(playlist.Path) ? playlist.Name : playlist.Path + "\\" + playlist.Name;
        }

        private static string GetLibraryPath() {
            string name = null, path = null;
            Instance.GetLibrary(ref name, ref path);
            return path;
        }

        private static IMJFileAutomation ImportFile(string filename) {
            IMJFileAutomation file = Instance.GetFile(filename);
            if (file == null || string.IsNullOrEmpty(file.Filename)) {
                file = Instance.ImportFile(filename);
            }

            if (file == null || string.IsNullOrEmpty(file.Filename)) {
                throw new InvalidOperationException("Media Center could not import the file: " + filename);
            }

            return file;
        }
    }
}
