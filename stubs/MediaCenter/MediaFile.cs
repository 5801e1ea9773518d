// Stands in for J. River Media Center: one file of its library.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MediaCenter;

namespace MediaCenterStandIn {
    /// <summary>
    /// A library file, found by its key on each call. A file the library does not hold (key -1) has
    /// an empty Filename, as the callers expect. Besides the stored fields every file has Filename
    /// and Media Type (Video, Audio, Image or Data by the file's extension).
    /// </summary>
    internal class MediaFile : IMJFileAutomation {
        public static readonly string[] BuiltInFields = { "Filename", "Name", "Media Type" };
        private static readonly string[] Video = { ".ts", ".mpg", ".mpeg", ".mp4", ".m4v", ".mkv", ".avi", ".wtv", ".dvr-ms", ".wmv", ".mov", ".vob" };
        private static readonly string[] Audio = { ".mp3", ".flac", ".wav", ".m4a", ".ape", ".ogg", ".wma", ".aac" };
        private static readonly string[] Image = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff" };
        private readonly int _key;

        public MediaFile(int key) {
            _key = key;
        }

        public string Filename {
            get { return Get("Filename", false); }
            set { Set("Filename", value); }
        }

        public string Get(string bstrField, bool bFormatted) {
            return Library.Read(root => {
                XElement file = Library.FindFile(root, _key);
                if (file == null) return "";
                string filename = (string) file.Attribute("Filename");
                if (string.Equals(bstrField, "Filename", StringComparison.OrdinalIgnoreCase)) return filename;
                if (string.Equals(bstrField, "Media Type", StringComparison.OrdinalIgnoreCase)) return MediaType(filename);
                return (string) FindField(file, bstrField) ?? "";
            });
        }

        /// <summary>
        /// Sets a field (Filename moves the entry to another file; Media Type cannot be set).
        /// </summary>
        public bool Set(string strField, string strValue) {
            if (string.Equals(strField, "Media Type", StringComparison.OrdinalIgnoreCase)) return false;
            return Library.Change(root => {
                XElement file = Library.FindFile(root, _key);
                if (file == null) return false;
                if (string.Equals(strField, "Filename", StringComparison.OrdinalIgnoreCase))
                    file.SetAttributeValue("Filename", strValue);
                else if (FindField(file, strField) != null)
                    FindField(file, strField).Value = strValue ?? "";
                else
                    file.Add(new XElement("Field", new XAttribute("Name", strField), strValue ?? ""));
                return true;
            });
        }

        public int GetKey() {
            return _key;
        }

        public string GetAvailableFilename() {
            return Filename;
        }

        /// <summary>
        /// Fills each [Field] of the template with this file's value of it.
        /// </summary>
        public string GetFilledTemplate(string strTemplate) {
            return Regex.Replace(strTemplate, @"\[([^\][]+)\]", m => Get(m.Groups[1].Value, true));
        }

        /// <summary>
        /// Removes the file from the library and its playlists (the file on disk stays).
        /// </summary>
        public bool SilentDeleteFile() {
            return Library.Change(root => {
                XElement file = Library.FindFile(root, _key);
                if (file == null) return false;
                file.Remove();
                root.Elements("Playlist").Elements("FileKey").Where(k => (int) k == _key).Remove();
                return true;
            });
        }

        public string Comment {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool SaveToTag() { throw new NotSupportedException(); }
        public bool UpdateFromFile(bool bForce, bool bOnlyNewFields) { throw new NotSupportedException(); }
        public bool SetNoDirty(string strField, string strValue) { throw new NotSupportedException(); }

        private static XElement FindField(XElement file, string name) {
            return file.Elements("Field").FirstOrDefault(f => string.Equals((string) f.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
        }

        private static string MediaType(string filename) {
            string extension = Path.GetExtension(filename ?? "").ToLowerInvariant();
            return Video.Contains(extension) ? "Video" : Audio.Contains(extension) ? "Audio" : Image.Contains(extension) ? "Image" : "Data";
        }
    }
}
