// Stands in for J. River Media Center: the media library, kept in an XML file.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MediaCenterStandIn {
    /// <summary>
    /// The library file named by MC_STANDIN_LIBRARY (default: MediaLibrary.xml beside this DLL):
    /// &lt;MediaLibrary&gt; with &lt;File Key Filename&gt; (&lt;Field Name&gt;value&lt;/Field&gt;...),
    /// &lt;Playlist Path&gt; (&lt;FileKey&gt;...) and &lt;Played&gt; elements. It is read again when the path
    /// or the file changed, and every change is written back at once.
    /// </summary>
    internal static class Library {
        private static readonly object Lock = new object();
        private static XDocument _document;
        private static string _path;
        private static DateTime _written;

        public static string FilePath {
            get {
                return Environment.GetEnvironmentVariable("MC_STANDIN_LIBRARY") ??
                       Path.Combine(Path.GetDirectoryName(typeof(Library).Assembly.Location), "MediaLibrary.xml");
            }
        }

        public static T Read<T>(Func<XElement, T> read) {
            lock (Lock) return read(Load());
        }

        public static T Change<T>(Func<XElement, T> change) {
            lock (Lock) {
                T result = change(Load());
                _document.Save(_path);
                _written = File.GetLastWriteTimeUtc(_path);
                return result;
            }
        }

        public static XElement FindFile(XElement root, int key) {
            return root.Elements("File").FirstOrDefault(f => (int) f.Attribute("Key") == key);
        }

        private static XElement Load() {
            string path = FilePath;
            DateTime written = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (_document == null || path != _path || written != _written) {
                _document = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("MediaLibrary"));
                _path = path;
                _written = written;
            }

            return _document.Root;
        }
    }
}
