using System;
using System.IO;

namespace prirenix.Common.Utilities
{
    /// <summary>
    /// The program's working folder: application data\TopLevelWorkingFolderName\program name,
    /// created when first asked for.
    /// </summary>
    [Serializable]
    public class WorkingDirectory
    {
        public string TopLevelWorkingFolderName { get; set; }

        public DirectoryInfo Info
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    TopLevelWorkingFolderName ?? string.Empty, Program.AppName);
                return Directory.CreateDirectory(path);
            }
        }
    }
}
