using System;
using System.IO;

namespace MCAutomationSuite.Tests
{
    /// <summary>Gives the Media Center stand-in a library of its own (see README, Stand-ins).</summary>
    internal static class MediaCenterLibrary
    {
        /// <summary>Writes &lt;MediaLibrary&gt;<paramref name="body"/>&lt;/MediaLibrary&gt; to a temp file, points MC_STANDIN_LIBRARY at it and returns its path.</summary>
        public static string Write(string body)
        {
            string path = Path.Combine(Path.GetTempPath(), "MediaLibrary-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<MediaLibrary>\n" + body + "\n</MediaLibrary>\n");
            Environment.SetEnvironmentVariable("MC_STANDIN_LIBRARY", path);
            return path;
        }
    }
}
