using System;
using System.IO;

namespace prirenix.Common.Utilities
{
    public static class FilesystemUtilities
    {
        /// <summary>
        /// True when a file can be created in the existing directory.
        /// </summary>
        public static bool IsDirectoryWritable(DirectoryInfo directory)
        {
            try
            {
                var probe = Path.Combine(directory.FullName, Path.GetRandomFileName());
                using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                {
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The extension without its leading dot ("mkv" for ".mkv").
        /// </summary>
        public static string FileExtensionWithoutDot(string extension)
        {
            return extension.TrimStart('.');
        }

        /// <summary>
        /// True when the file exists and can be opened for reading.
        /// </summary>
        public static bool IsFileReadable(string filename)
        {
            try
            {
                using (File.OpenRead(filename))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
