/*
 * Holds the application's options, copying them in from and out to the application's Settings
 * store, and manages a scratch directory for the current run. Setters with backing fields report
 * changes through the base SetOptionsProperty, while the auto-properties do not. The scratch
 * folder is resolved lazily along the chain TempFolder → TempFolderName → TempFolderRoot, and is a
 * randomly named subfolder of the root. LoadSettings and SaveSettings each finish by saving the
 * store, and the two Delete methods undo what the temp getters created.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using prirenix.Common.Utilities;

namespace MCVideoRedoer
{
	internal class GlobalOptions : prirenix.Common.Options.Options
	{
		private int _lastProfileIndex;
		private string _cliProfileName;
		private bool _cliSetProfile;
		private string _tempFolderRoot;
		private DirectoryInfo _tempFolder;
		private string _tempFolderName;
		private DirectoryInfo _lastSourceDirectory;
		private DirectoryInfo _lastNewDirectory;
		private StringCollection _sourceHistory;
		private StringCollection _newHistory;
		private bool _runIngester = true;

		public int LastProfileIndex
		{
			get { return this._lastProfileIndex; }
			set { SetOptionsProperty(ref this._lastProfileIndex, value, "LastProfileIndex"); }
		}

        public string CliProfileName
        {
            get { return this._cliProfileName; }
            // CliSetProfile is set to true before the name is stored, whatever the value, even
            // null or empty.
            set { this.CliSetProfile = true; SetOptionsProperty(ref this._cliProfileName, value, "CliProfileName"); }
        }

        public bool CliSetProfile
        {
            get { return this._cliSetProfile; }
            set { SetOptionsProperty(ref this._cliSetProfile, value, "CliSetProfile"); }
        }

        public bool AdScanAutoCut { get; set; }

        public bool QsfFirstMode { get; set; }

        public VRDnet.VRD.AutoProfileH264Types AutoProfileH264Type { get; set; }

		public DirectoryInfo TempFolder
		{
			get
			{
				// The result is cached, so TempFolderName's creation step is skipped on later
				// reads until DeleteTempFolder clears the cache.
				if (this._tempFolder == null)
				{
					this._tempFolder = new DirectoryInfo(this.TempFolderName);
				}
				return this._tempFolder;
			}
		}

		public string TempFolderName
		{
			get
			{
				// The name is chosen once and reused until cleared, by appending a
				// Path.GetRandomFileName result to the root and adding a backslash if the root
				// lacks one, e.g. root "D:\Work" gives "D:\Work\<random>".
				if (string.IsNullOrEmpty(this._tempFolderName))
				{
					if (this.TempFolderRoot.EndsWith("\\"))
						this._tempFolderName = this.TempFolderRoot + Path.GetRandomFileName();
					else
						this._tempFolderName = this.TempFolderRoot + "\\" + Path.GetRandomFileName();
				}
				// Reading this property creates the directory whenever it is missing, so a plain
				// read has a filesystem side effect.
				if (!Directory.Exists(this._tempFolderName))
				{
					Directory.CreateDirectory(this._tempFolderName);
				}
				return this._tempFolderName;
			}
		}

		public string TempFolderRoot
		{
			get
			{
				// If no root is stored or it no longer exists, the getter returns a subfolder of
				// the system temp path, creating it if needed. The stored field stays unchanged,
				// so a stored root that exists again later takes over.
				if (string.IsNullOrEmpty(this._tempFolderRoot) || !Directory.Exists(this._tempFolderRoot))
				{
					string newTempRoot = System.IO.Path.GetTempPath()+@"MCVideoRedoer";
					if (!Directory.Exists(newTempRoot))
						Directory.CreateDirectory(newTempRoot);
					// Marks the fallback root as used, which is what allows DeleteDefaultTempRoot
					// to remove it.
					this.TempFolderDefaultCreated = true;
					return newTempRoot;
				}
				return this._tempFolderRoot;
			}
			set
			{
				DirectoryInfo folder = new DirectoryInfo(value);
				// The root is stored only if the folder passes the writability check; otherwise
				// the field keeps its old value and the exception reaches the caller.
				if (FilesystemUtilities.IsDirectoryWritable(folder))
				{
					SetOptionsProperty(ref this._tempFolderRoot, value, "TempFolderRoot");
				}
				else
				{
					throw new ArgumentException("The provided directory is not writable: " + folder.FullName);
				}
			}
		}

		private bool TempFolderDefaultCreated { get; set; }

		public DirectoryInfo LastSourceDirectory
		{
			get { return this._lastSourceDirectory; }
			set { SetOptionsProperty(ref this._lastSourceDirectory, value, "LastSourceDirectory"); }
		}
		public DirectoryInfo LastNewDirectory
		{
			get { return this._lastNewDirectory; }
			set { SetOptionsProperty(ref this._lastNewDirectory, value, "LastNewDirectory"); }
		}
		public StringCollection SourceHistory
		{
			get { return this._sourceHistory; }
			set { SetOptionsProperty(ref this._sourceHistory, value, "SourceHistory"); }
		}
		public StringCollection NewHistory
		{
			get { return this._newHistory; }
			set { SetOptionsProperty(ref this._newHistory, value, "NewHistory"); }
		}

		public bool RunIngester
		{
			get { return this._runIngester; }
			set { SetOptionsProperty(ref this._runIngester, value, "RunIngester"); }
		}

		public override void LoadSettings()
		{
            this.LastProfileIndex = global::MCVideoRedoer.Properties.Settings.Default.LastProfileIndex;
			// An empty stored path leaves the directory property null.
			if (!string.IsNullOrEmpty(global::MCVideoRedoer.Properties.Settings.Default.LastSourcePath))
			{
				this.LastSourceDirectory = new DirectoryInfo(global::MCVideoRedoer.Properties.Settings.Default.LastSourcePath);
			}
			if (!string.IsNullOrEmpty(global::MCVideoRedoer.Properties.Settings.Default.LastNewPath))
			{
				this.LastNewDirectory = new DirectoryInfo(global::MCVideoRedoer.Properties.Settings.Default.LastNewPath);
			}
			this.RunIngester = global::MCVideoRedoer.Properties.Settings.Default.RunIngest;
            this.AdScanAutoCut = global::MCVideoRedoer.Properties.Settings.Default.AdScanAutoCut;
            this.QsfFirstMode = global::MCVideoRedoer.Properties.Settings.Default.QsfFirstMode;
            int storedAutoProfile = global::MCVideoRedoer.Properties.Settings.Default.AutoProfileH264Type;
            // Stored values outside the enum are rejected, and the current value is written back
            // so that the Save at the end persists the correction.
            if (Enum.IsDefined(typeof(VRDnet.VRD.AutoProfileH264Types), storedAutoProfile))
            {
                this.AutoProfileH264Type = (VRDnet.VRD.AutoProfileH264Types)storedAutoProfile;
            }
            else
            {
                global::MCVideoRedoer.Properties.Settings.Default.AutoProfileH264Type = Convert.ToInt32(this.AutoProfileH264Type);
            }

			// Loading these options also loads the autorun and logger option groups, and the file
			// logger is set up only after the logger settings are in place.
			Program.Options.AutoRunOptions.LoadSettings();
			Program.Options.LoggerOptions.LoadSettings();
			Program.Options.LoggerOptions.SetupFileLogger();

			global::MCVideoRedoer.Properties.Settings.Default.Save();
		}

		public override void SaveSettings()
		{
			// A null directory is stored as an empty string, which LoadSettings reads back as
			// null.
			if (this.LastSourceDirectory != null)
			{
				global::MCVideoRedoer.Properties.Settings.Default.LastSourcePath = this.LastSourceDirectory.FullName;
			}
			else
			{
				global::MCVideoRedoer.Properties.Settings.Default.LastSourcePath = string.Empty;
			}
			if (this.LastNewDirectory != null)
			{
				global::MCVideoRedoer.Properties.Settings.Default.LastNewPath = this.LastNewDirectory.FullName;
			}
			else
			{
				global::MCVideoRedoer.Properties.Settings.Default.LastNewPath = string.Empty;
			}
			global::MCVideoRedoer.Properties.Settings.Default.RunIngest = this.RunIngester;
            global::MCVideoRedoer.Properties.Settings.Default.AdScanAutoCut = this.AdScanAutoCut;
            global::MCVideoRedoer.Properties.Settings.Default.QsfFirstMode = this.QsfFirstMode;
            global::MCVideoRedoer.Properties.Settings.Default.AutoProfileH264Type = Convert.ToInt32(this.AutoProfileH264Type);

			base.SaveSettings();

			global::MCVideoRedoer.Properties.Settings.Default.Save();
		}

		public void DeleteTempFolder()
		{
			// DirectoryInfo caches Exists, so Refresh is needed to see the current state on disk.
			// The cached name and folder are cleared only if the folder existed.
			this.TempFolder.Refresh();
			if (this.TempFolder.Exists)
			{
				this.TempFolder.Delete(true);
				this._tempFolder = null;
				this._tempFolderName = null;
			}
		}

		public void DeleteDefaultTempRoot()
		{
			// This deletes the whole fallback root recursively, including anything else in it, and
			// only does so if this instance fell back to that root.
			if (this.TempFolderDefaultCreated & Directory.Exists(System.IO.Path.GetTempPath()+@"MCVideoRedoer"))
				Directory.Delete(System.IO.Path.GetTempPath()+@"MCVideoRedoer", true);
		}
	}
}
