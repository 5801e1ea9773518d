using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace prirenix.Common.Utilities
{
    public static class StringUtilities
    {
        /// <summary>
        /// Replaces each match of the pattern whose first group is a key of values with that key's value;
        /// other matches stay as they are.
        /// </summary>
        public static string ReplaceTokens(string regexPattern, string input, Dictionary<string, string> values)
        {
            return Regex.Replace(input, regexPattern,
                m => values.TryGetValue(m.Groups[1].Value, out var value) ? value : m.Value);
        }

        /// <summary>
        /// The first length characters, or the whole string when it is shorter.
        /// </summary>
        public static string Left(string value, int length)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value.Length <= length ? value : value.Substring(0, length);
        }

        /// <summary>
        /// The path itself when no file has it, else the first free "name (n).ext" beside it.
        /// </summary>
        public static string NextAvailableFilename(string path)
        {
            var candidate = path;
            for (var i = 1; File.Exists(candidate) || Directory.Exists(candidate); i++)
            {
                candidate = Path.Combine(Path.GetDirectoryName(path) ?? string.Empty,
                    $"{Path.GetFileNameWithoutExtension(path)} ({i}){Path.GetExtension(path)}");
            }

            return candidate;
        }

        /// <summary>
        /// True for an extension such as "mkv" or ".mkv"; with requireDot the leading dot must be there.
        /// </summary>
        public static bool IsValidFileExtension(string extension, bool requireDot)
        {
            if (string.IsNullOrEmpty(extension) || (requireDot && extension[0] != '.'))
            {
                return false;
            }

            var name = extension[0] == '.' ? extension.Substring(1) : extension;
            return name.Length > 0 && !name.Contains('.') && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// True for a file name or path without invalid characters; with mustExist the file must exist.
        /// </summary>
        public static bool IsValidFileName(string fileName, bool mustExist)
        {
            if (string.IsNullOrWhiteSpace(fileName) || fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            var name = Path.GetFileName(fileName);
            return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && (!mustExist || File.Exists(fileName));
        }
    }
}
