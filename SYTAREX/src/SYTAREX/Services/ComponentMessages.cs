/*
 * Holds message-name string constants, each spelled the same as its member name, and a handler
 * signature that receives a file name.
 */
namespace SYTAREX.Services
{
    public static class ComponentMessages
    {
        public const string DoQuickFind = "DoQuickFind";
        public const string OpenRecord = "OpenRecord";
        public const string OpenContact = "OpenContact";
        public const string OpenProject = "OpenProject";
        public const string OpenRole = "OpenRole";
        public const string RefreshRecord = "RefreshRecord";
        public const string ShowDocument = "ShowDocument";
        public const string EditTableMetadata = "EditTableMetadata";
        public const string EditDetailTabAccess = "EditDetailTabAccess";
        public const string ShowTimesheet = "ShowTimesheet";
    }

    /// <summary>
    /// Carries only the file name string, with no sender argument.
    /// </summary>
    public delegate void OpenRecentFileHandler(string FileName);
}
