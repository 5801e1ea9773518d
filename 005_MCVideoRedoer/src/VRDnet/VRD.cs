namespace VRDnet
{

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using VideoReDo;

    /// <summary>
    /// Drives VideoReDo through its automation object: loads it with its save profiles, starts the
    /// saves, QSF saves and ad scans that callers then follow through Instance, and writes project
    /// files.
    /// </summary>
    public static class VRD
    {

        /// <summary>
        /// The ProgId VideoReDo's automation object is created by.
        /// </summary>
        private const string ProgId = "VideoReDo.Application";

        private static readonly object _lock = new object();
        private static IVideoReDo _instance;
        private static List<Profile> _profiles;
        private static string _versionString;

        /// <summary>
        /// The container an auto profile gives an H.264 source; the lower-cased name is the
        /// extension of the save profile it picks.
        /// </summary>
        public enum AutoProfileH264Types
        {
            MP4,
            M2TS,
            MKV
        }

        /// <summary>
        /// One of VideoReDo's save profiles. Extension is "elementary" for a profile that writes
        /// separate streams, and "auto" for the auto profile, which saves with the profile
        /// FindAutoProfile picks for the source.
        /// </summary>
        public class Profile
        {
            public string Name { get; internal set; }

            public string Extension { get; internal set; }

            /// <summary>
            /// The position in Profiles, as FindProfile(int) takes it.
            /// </summary>
            public int Index { get; internal set; }

            public bool AutoProfile { get; internal set; }
        }

        /// <summary>
        /// Loads VideoReDo, its profiles and version on a pool thread and raises AsyncLoadCompleted
        /// on the thread that called LoadAsync (the window's), whether or not VideoReDo loaded;
        /// IsVRDInstanceAvailable() tells which.
        /// </summary>
        public class AsyncLoader
        {
            public event EventHandler AsyncLoadCompleted;

            public void LoadAsync()
            {
                AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
                ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        _ = Instance;
                        _ = Profiles;
                        _ = VersionString;
                    }
                    catch (Exception)
                    {
                        // VideoReDo could not be created or read: it stays unavailable.
                    }
                    operation.PostOperationCompleted(s => this.AsyncLoadCompleted?.Invoke(this, EventArgs.Empty), null);
                });
            }
        }

        /// <summary>
        /// Whether an auto profile is resolved to the profile for the source; otherwise it is
        /// passed to VideoReDo as it is.
        /// </summary>
        public static bool AutoProfileEnabled { get; set; }

        public static AutoProfileH264Types AutoProfileH264Type { get; set; }

        /// <summary>
        /// VideoReDo's automation object, created on first use.
        /// </summary>
        public static IVideoReDo Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (IVideoReDo)Microsoft.VisualBasic.Interaction.CreateObject(ProgId);
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// VideoReDo's save profiles, read once; each one's Index is its position here.
        /// </summary>
        public static List<Profile> Profiles
        {
            get
            {
                lock (_lock)
                {
                    if (_profiles == null)
                    {
                        IVideoReDo vrd = Instance;
                        var profiles = new List<Profile>();
                        for (int i = 0; i < vrd.ProfileCount; i++)
                        {
                            string extension = vrd.GetProfileExtension(i);
                            profiles.Add(new Profile { Name = vrd.GetProfileName(i), Extension = extension, Index = i, AutoProfile = extension == "auto" });
                        }
                        _profiles = profiles;
                    }
                    return _profiles;
                }
            }
        }

        public static string VersionString
        {
            get
            {
                lock (_lock)
                {
                    return _versionString ?? (_versionString = Instance.Version);
                }
            }
        }

        /// <summary>
        /// True while VideoReDo runs: once it has loaded, until QuitVRD.
        /// </summary>
        public static bool IsVRDInstanceAvailable()
        {
            lock (_lock)
            {
                return _instance != null;
            }
        }

        /// <summary>
        /// Ends VideoReDo if it runs; the next use of Instance starts it again.
        /// </summary>
        public static void QuitVRD()
        {
            lock (_lock)
            {
                if (_instance != null)
                {
                    _instance.Quit();
                    _instance = null;
                }
            }
        }

        /// <summary>
        /// The profile with this name (case ignored), or null.
        /// </summary>
        public static Profile FindProfile(string name)
        {
            return Profiles.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The profile at this position in Profiles, or null.
        /// </summary>
        public static Profile FindProfile(int index)
        {
            List<Profile> profiles = Profiles;
            return index >= 0 && index < profiles.Count ? profiles[index] : null;
        }

        /// <summary>
        /// The profile the auto profile saves this source with: one that keeps the source's
        /// container, except that an H.264 source (.mp4, .m4v, .mkv, .m2ts, .mts, .mov) gets the
        /// container AutoProfileH264Type names. Null when no profile writes that extension.
        /// </summary>
        public static Profile FindAutoProfile(string sourceFilename)
        {
            string extension = Path.GetExtension(sourceFilename).TrimStart('.').ToLowerInvariant();
            if (new[] { "mp4", "m4v", "mkv", "m2ts", "mts", "mov" }.Contains(extension))
            {
                extension = AutoProfileH264Type.ToString().ToLowerInvariant();
            }
            return Profiles.FirstOrDefault(p => !p.AutoProfile && string.Equals(p.Extension, extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens the file in VideoReDo unless it is the open one already (or forceReopen is set).
        /// </summary>
        public static bool OpenFileIfNotOpen(FileInfo file, bool forceReopen)
        {
            if (!forceReopen && string.Equals(Instance.OpenFilename, file.FullName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return Instance.OpenFile(file.FullName);
        }

        /// <summary>
        /// Starts saving the source to outputFilename with the profile (an auto profile saves with
        /// the one FindAutoProfile picks) and returns the output file once the save is under way;
        /// null when it could not start.
        /// </summary>
        public static FileInfo SaveWithVRD(string sourceFilename, string outputFilename, Profile profile)
        {
            if (AutoProfileEnabled && profile != null && profile.AutoProfile)
            {
                profile = FindAutoProfile(sourceFilename);
            }
            if (profile == null || !OpenFileIfNotOpen(new FileInfo(sourceFilename), false) || !Instance.SaveWithProfile(outputFilename, profile.Name))
            {
                return null;
            }
            WaitUntilUnderWay(() => Instance.IsOutputInProgress());
            return new FileInfo(outputFilename);
        }

        /// <summary>
        /// Starts a QSF save of the source to qsfFilename and returns that file once the save is
        /// under way; null when it could not start.
        /// </summary>
        public static FileInfo SaveQSFFile(string sourceFilename, string qsfFilename)
        {
            if (!OpenFileIfNotOpen(new FileInfo(sourceFilename), false) || !Instance.SaveQsfFile(qsfFilename))
            {
                return null;
            }
            WaitUntilUnderWay(() => Instance.IsOutputInProgress());
            return new FileInfo(qsfFilename);
        }

        /// <summary>
        /// Opens the source and starts an ad scan (autoCut cuts the ads rather than marking them).
        /// Returns, once the scan is under way, the scan's own project file (a new name in the temp
        /// folder), which a cancel may delete without touching the source. Null when the scan could
        /// not start.
        /// </summary>
        public static FileInfo RunAdScan(string sourceFilename, bool autoCut, bool forceReopen)
        {
            if (!OpenFileIfNotOpen(new FileInfo(sourceFilename), forceReopen) || !Instance.StartAdScan(autoCut))
            {
                return null;
            }
            WaitUntilUnderWay(() => Instance.IsScanInProgress());
            return new FileInfo(Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".VPrj"));
        }

        /// <summary>
        /// Writes the project of the scanned file (the open file and its cuts) to projectFilename
        /// and returns the written file.
        /// </summary>
        public static FileInfo SaveProjectFile(FileInfo scanProject, string projectFilename)
        {
            Instance.WriteProjectFile(projectFilename);
            return new FileInfo(projectFilename);
        }

        /// <summary>
        /// Waits up to 10 seconds for VideoReDo to report the work it was just given as started.
        /// </summary>
        private static void WaitUntilUnderWay(Func<bool> underWay)
        {
            for (int i = 0; i < 100 && !underWay(); i++)
            {
                Thread.Sleep(100);
            }
        }

    }
}
