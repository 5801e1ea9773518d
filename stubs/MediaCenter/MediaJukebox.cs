// Stands in for J. River Media Center: the automation object its "MediaJukebox Application" ProgId creates.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using MediaCenter;

namespace MediaCenterStandIn {
    /// <summary>
    /// Works on the library file (see Library): files, fields, playlists, imports, and the view items
    /// it is asked to play. Members nothing in the suite calls throw NotSupportedException.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MediaJukebox Application")]
    public class MediaJukebox : MCAutomation {
        public int IVersion {
            get { return 2; }
            set { throw new NotSupportedException(); }
        }

        public IMJPlaylistsAutomation GetPlaylists() {
            return new Playlists(Library.Read(root => root.Elements("Playlist").Select(p => (string) p.Attribute("Path")).ToList()));
        }

        public IMJFileAutomation GetFile(string strFilename) {
            return new MediaFile(Library.Read(root => KeyOf(root, strFilename)));
        }

        public IMJFileAutomation GetFileByKey(int nKey) {
            return new MediaFile(Library.Read(root => Library.FindFile(root, nKey) == null ? -1 : nKey));
        }

        /// <summary>
        /// Adds a file found on disk to the library, named after it; a file already held is returned as it is.
        /// </summary>
        public IMJFileAutomation ImportFile(string strFilename) {
            if (!File.Exists(strFilename)) return new MediaFile(-1);
            return new MediaFile(Library.Change(root => {
                int key = KeyOf(root, strFilename);
                if (key >= 0) return key;
                key = root.Elements("File").Select(f => (int) f.Attribute("Key")).DefaultIfEmpty(0).Max() + 1;
                root.Add(new XElement("File", new XAttribute("Key", key), new XAttribute("Filename", strFilename),
                    new XElement("Field", new XAttribute("Name", "Name"), Path.GetFileNameWithoutExtension(strFilename))));
                return key;
            }));
        }

        public IMJFieldsAutomation GetFields() {
            return new Fields(Library.Read(root => MediaFile.BuiltInFields.Concat(root.Descendants("Field").Select(f => (string) f.Attribute("Name")))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList()));
        }

        public void GetLibrary(ref string Name, ref string Path) {
            Path = Library.FilePath;
            Name = System.IO.Path.GetFileNameWithoutExtension(Path);
        }

        public IMJViewItemAutomation GetViewItem(string strFullName) {
            return new ViewItem(strFullName);
        }

        public IMJVersionAutomation GetVersion() { throw new NotSupportedException(); }
        public int GetWindowHandle() { throw new NotSupportedException(); }
        public IMJZonesAutomation GetZones() { throw new NotSupportedException(); }
        public IMJFilesAutomation CreateFiles() { throw new NotSupportedException(); }

        private static int KeyOf(XElement root, string filename) {
            XElement file = root.Elements("File").FirstOrDefault(f => string.Equals((string) f.Attribute("Filename"), filename, StringComparison.OrdinalIgnoreCase));
            return file == null ? -1 : (int) file.Attribute("Key");
        }
    }

    /// <summary>
    /// A view item; DoCommand(0) plays it, which the library records as &lt;Played&gt;its name&lt;/Played&gt;.
    /// </summary>
    internal class ViewItem : IMJViewItemAutomation {
        private readonly string _name;

        public ViewItem(string name) {
            _name = name;
        }

        public void DoCommand(int nParam) {
            if (nParam != 0) throw new NotSupportedException();
            Library.Change(root => {
                root.Add(new XElement("Played", _name));
                return true;
            });
        }
    }
}
