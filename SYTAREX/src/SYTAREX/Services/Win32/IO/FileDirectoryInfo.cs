/*
 * A record that pairs a path with its find data and file or folder flags, plus a search-depth
 * option.
 */
using System;

namespace SYTAREX.Services.Win32.IO
{
    internal struct FileDirectoryInfo
    {
        public string Path;
        public WIN32_FIND_DATAW FindData;
        public bool IsFile;
        public bool IsFolder;
    }

    [Flags]
    public enum SearchOption : uint
    {
        /// <summary>
        /// Zero, so it is the enum's default value.
        /// </summary>
        AllDirectories = 0,
        TopDirectoryOnly = 1
    }
}
