using System;
using System.IO;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class Utility
    {
        /// <summary>
        /// How many leading parts of a version VersionNumber keeps: Major.Minor.Patch,
        /// Major.Minor.Patch.Build, or every part.
        /// </summary>
        public enum UpdateCompareLevel
        {
            Patch = 3,
            BUILD = 4,
            Change = int.MaxValue
        }

        /// <summary>
        /// A file in Folder (the user's temp folder when empty) named Name, with its extension set
        /// to Extension when one is given; an empty Name gets a new unique name.
        /// </summary>
        public static string FormatTempFileName(string Name, string Extension = "", string Folder = "")
        {
            if (string.IsNullOrEmpty(Name)) Name = Guid.NewGuid().ToString("N");
            if (!string.IsNullOrEmpty(Extension)) Name = Path.ChangeExtension(Name, Extension);
            return Path.Combine(string.IsNullOrEmpty(Folder) ? Path.GetTempPath() : Folder, Name);
        }

        public static string ApplicationPathFileSpec(string FileName)
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), FileName);
        }

        /// <summary>
        /// The version as one number, 16 bits a part for up to four parts, so versions compare
        /// as numbers; parts past the level and missing or non-numeric parts count as 0.
        /// </summary>
        public static long VersionNumber(string Version, UpdateCompareLevel Level)
        {
            string[] parts = (Version ?? "").Split('.');
            long number = 0;
            for (int i = 0; i < 4; i++)
                number = (number << 16) | (i < (int)Level && i < parts.Length && ushort.TryParse(parts[i].Trim(), out ushort part) ? part : 0L);
            return number;
        }
    }
}
