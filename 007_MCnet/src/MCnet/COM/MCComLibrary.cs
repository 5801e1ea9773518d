/*
 * Exposes the current library's name and path.
 */
namespace MCnet.COM {
    public class MCComLibrary : MCBase, IMCLibrary {
        private readonly string _libraryName;
        private readonly string _libraryPath;

        protected internal MCComLibrary() {
            // Both values are read once, during construction, from the connector's automation
            // instance, and stay fixed afterwards.
            MCComConnector.Instance.GetLibrary(ref _libraryName, ref _libraryPath);
        }

        public override string Name {
            get { return _libraryName; }
        }

        public string Path {
            get { return _libraryPath; }
        }
    }
}
