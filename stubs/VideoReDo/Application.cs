// Stands in for VideoReDo: its automation object, doing saves, QSF saves and ad scans on real files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using VideoReDo;

namespace VideoReDoStandIn {
    /// <summary>
    /// Created by VideoReDo's ProgId. Saves copy the open file to the output in 20 chunks over about
    /// 3 seconds; an ad scan moves the cursor over the program (1 MB of source a second, at least a
    /// minute) in the same time. The save profiles come from VideoReDoProfiles.txt beside this DLL.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("VideoReDo.Application")]
    public class Application : IVideoReDo {
        private const int Steps = 20;
        private const int StepMilliseconds = 150;

        private readonly List<string[]> _profiles;
        private readonly object _lock = new object();
        private string _openFilename = string.Empty;
        private string _sourceFilename;
        private double _duration;
        private bool? _adsCut;
        private Thread _job;
        private volatile bool _abort;
        private volatile bool _outputInProgress;
        private volatile bool _scanInProgress;
        private volatile int _cursorMsec;
        private double _percent;

        public Application() {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "VideoReDoProfiles.txt");
            _profiles = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('|').Select(p => p.Trim()).ToArray()).ToList();
        }

        public double OutputPercentComplete {
            get { return _percent; }
            set { throw new NotSupportedException(); }
        }

        public string OpenFilename {
            get { return _openFilename; }
        }

        public int ProfileCount {
            get { return _profiles.Count; }
        }

        public string Version {
            get { return typeof(Application).Assembly.GetName().Version.ToString(); }
        }

        public string GetProfileName(int index) {
            return _profiles[index][0];
        }

        public string GetProfileExtension(int index) {
            return _profiles[index][1];
        }

        /// <summary>
        /// Opens a recording, or a project file (then its source is what gets saved).
        /// </summary>
        public bool OpenFile(string filename) {
            lock (_lock) {
                if (IsBusy() || !File.Exists(filename)) return false;
                string source = Path.GetFullPath(filename);
                if (string.Equals(Path.GetExtension(source), ".vprj", StringComparison.OrdinalIgnoreCase)) {
                    source = (string) XDocument.Load(source).Root.Attribute("Source");
                    if (!File.Exists(source)) return false;
                }

                _openFilename = Path.GetFullPath(filename);
                _sourceFilename = source;
                // The duration is made up from the file size, one second per MB with at least 60,
                // whereas VideoReDo takes it from the recording itself.
                _duration = Math.Max(60, new FileInfo(source).Length / 1000000.0);
                _cursorMsec = 0;
                _adsCut = null;
                return true;
            }
        }

        public bool SaveWithProfile(string outputFilename, string profileName) {
            // Only the profile's name is checked: the output is the source's bytes copied
            // unchanged, whereas VideoReDo writes it in the profile's format.
            return _profiles.Any(p => p[0] == profileName) && StartCopy(outputFilename);
        }

        public bool SaveQsfFile(string outputFilename) {
            return StartCopy(outputFilename);
        }

        public bool StartAdScan(bool autoCut) {
            lock (_lock) {
                if (IsBusy() || _sourceFilename == null) return false;
                _scanInProgress = true;
                // The scan only moves the cursor and records autoCut; unlike VideoReDo, it finds
                // no ad breaks and cuts nothing.
                return Start(() => {
                    for (int step = 1; step <= Steps && !_abort; step++) {
                        Thread.Sleep(StepMilliseconds);
                        _cursorMsec = (int) (_duration * 1000 * step / Steps);
                    }

                    if (!_abort) _adsCut = autoCut;
                    _scanInProgress = false;
                });
            }
        }

        /// <summary>
        /// Writes &lt;Project Source="..." Duration="seconds"&gt;, with &lt;AdScan AutoCut="..."/&gt; after a scan.
        /// </summary>
        public bool WriteProjectFile(string projectFilename) {
            lock (_lock) {
                if (_sourceFilename == null) return false;
                var project = new XElement("Project", new XAttribute("Source", _sourceFilename), new XAttribute("Duration", _duration));
                if (_adsCut != null) project.Add(new XElement("AdScan", new XAttribute("AutoCut", _adsCut)));
                try {
                    project.Save(projectFilename);
                    return true;
                } catch (Exception) {
                    return false;
                }
            }
        }

        public bool IsOutputInProgress() {
            return _outputInProgress;
        }

        public bool IsScanInProgress() {
            return _scanInProgress;
        }

        public double GetProgramDuration() {
            return _duration;
        }

        public int GetCursorTimeMsec() {
            return _cursorMsec;
        }

        /// <summary>
        /// Stops the running save or scan at its next chunk; a partial output stays on disk.
        /// </summary>
        public void AbortOutput() {
            _abort = true;
        }

        /// <summary>
        /// Stops any running work and closes the open file; false when none was open.
        /// </summary>
        public bool Close() {
            AbortOutput();
            _job?.Join();
            lock (_lock) {
                bool wasOpen = _sourceFilename != null;
                _openFilename = string.Empty;
                _sourceFilename = null;
                _duration = 0;
                _cursorMsec = 0;
                return wasOpen;
            }
        }

        public void Quit() {
            Close();
        }

        private bool IsBusy() {
            return _outputInProgress || _scanInProgress;
        }

        private bool StartCopy(string outputFilename) {
            lock (_lock) {
                if (IsBusy() || _sourceFilename == null) return false;
                FileStream source, output;
                try {
                    source = File.OpenRead(_sourceFilename);
                    output = File.Create(outputFilename);
                } catch (Exception) {
                    return false;
                }

                _percent = 0;
                _outputInProgress = true;
                return Start(() => {
                    using (source)
                    using (output) {
                        long length = source.Length, chunk = Math.Max(1, (length + Steps - 1) / Steps);
                        var buffer = new byte[chunk];
                        for (int step = 1; step <= Steps && !_abort; step++) {
                            Thread.Sleep(StepMilliseconds);
                            output.Write(buffer, 0, source.Read(buffer, 0, buffer.Length));
                            _percent = length == 0 ? 100 : 100.0 * output.Length / length;
                        }

                        if (!_abort) source.CopyTo(output);
                    }

                    _outputInProgress = false;
                });
            }
        }

        private bool Start(ThreadStart work) {
            _abort = false;
            _job = new Thread(work) { IsBackground = true };
            _job.Start();
            return true;
        }
    }
}
