/*
 * Looks up the shell icon for a file type through SHGetFileInfo and keeps one Icon per extension
 * in two static dictionaries, small and large, shared by every instance and by the static methods.
 * GetSmallIcon and GetLargeIcon cut a name down to its last extension and return the cached icon.
 * On a miss they call GetFileIcon with the use-file-attributes flag, so no file has to exist, and
 * store the result. TempURLIconSmall skips the caches, saves a small icon as a PNG in the temp
 * folder and returns an HTML img tag. Dispose releases the container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System;

namespace SYTAREX.UI.Components
{
    /// <summary>
    /// ImageList which loads the system image lists from ole32.dll.
    /// </summary>
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Components\SystemImageList.toolbox.png")]
    public class SystemImageList : Component
    {
        #region SHGetFileInfo API constants and declarations
            /// <summary>
            /// Flag bits for SHGetFileInfo's uFlags; GetFileIcon combines them with bitwise OR, for
            /// example SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES = 0x111.
            /// </summary>
            private const int SHGFI_ADDOVERLAYS = 0x20;
            private const int SHGFI_ATTR_SPECIFIED = 0x20000;
            private const int SHGFI_ATTRIBUTES = 0x800;
            private const int SHGFI_DISPLAYNAME = 0x200;
            private const int SHGFI_EXETYPE = 0x2000;
            private const int SHGFI_ICON = 0x100;
            private const int SHGFI_ICONLOCATION = 0x1000;
            private const int SHGFI_LARGEICON = 0x0;
            private const int SHGFI_LINKOVERLAY = 0x8000;
            private const int SHGFI_OPENICON = 0x2;
            private const int SHGFI_OVERLAYINDEX = 0x40;
            private const int SHGFI_PIDL = 0x8;
            private const int SHGFI_SELECTED = 0x10000;
            private const int SHGFI_SHELLICONSIZE = 0x4;
            private const int SHGFI_SMALLICON = 0x1;
            private const int SHGFI_SYSICONINDEX = 0x4000;
            private const int SHGFI_TYPENAME = 0x400;
            private const int SHGFI_USEFILEATTRIBUTES = 0x10;
            private const int FILE_ATTRIBUTE_DIRECTORY = 0x10;
            private const int FILE_ATTRIBUTE_NORMAL = 0x80;

            private const int MAX_PATH = 260;

            private const int SW_SHOWNORMAL = 1;

            /// <summary>
            /// Shared SHFILEINFO structure which will hold return information from unmanaged SHGetFileInfo call
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            private struct SHFILEINFO
            {
                /// <summary>
                /// Field order and fixed string sizes must match the native structure, because its
                /// size is passed to the API and the shell fills it by position.
                /// </summary>
                public IntPtr hIcon;
                public int iIcon;
                public int dwAttributes;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MAX_PATH)]
                public string szDisplayName;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
                public string szTypeName;
            };
	
	        /// <summary>
	        /// SHGetFileInfo API declaration we will use to get system imagelist handle and file icons
	        /// </summary>
	        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
		    static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, out SHFILEINFO psfi, int cbFileInfo, int uFlags);
	
	        /// <summary>
	        /// ShellExecute API declaration to allow us to open explorer with this folder
	        /// </summary>
	        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
		    static extern IntPtr ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

	        [DllImport("user32.dll")]
		    static extern bool DestroyIcon(IntPtr hIcon);
	

        #endregion

	/// <summary>
	/// Static caches keyed by extension with its dot, such as ".pdf", or by the whole name when it
	/// has no dot; the default comparer is case-sensitive, so ".PDF" and ".pdf" are separate
	/// entries.
	/// </summary>
	static Dictionary<string, Icon> _smallIcons = new Dictionary<string, Icon>();
	static Dictionary<string, Icon> _largeIcons = new Dictionary<string, Icon>();

	private System.ComponentModel.IContainer components=null;

	public SystemImageList() {
		InitializeComponent();
		InitImageLists();
	}

	public SystemImageList(System.ComponentModel.IContainer container) {
		container.Add(this);
		InitializeComponent();
		InitImageLists();
	}

	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
	}

	/// <summary>
	/// Disposes the component container when disposing; the static caches are shared and are
	/// left alone.
	/// </summary>
	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		if(disposing && components!=null) components.Dispose();
	}


	private void InitImageLists() {
	}

	public void CacheIcon(string FileName) {
		FileInfo fi = new FileInfo(FileName);
	}
	/// <summary>
	/// Example: "plan.v2.pdf" becomes ".pdf" via the last dot; on a miss the icon is fetched and
	/// stored, and a null result is stored too, so later calls return null without asking the shell
	/// again.
	/// </summary>
	public static Icon GetSmallIcon(string fileName) {

		if (fileName.Contains(".")) fileName = fileName.Substring(fileName.LastIndexOf("."));
		if (_smallIcons.ContainsKey(fileName)) return _smallIcons[fileName];

		Icon icon = GetFileIcon(fileName, true, true);
		_smallIcons.Add(fileName, icon);
		return icon;
	}

	/// <summary>
	/// Same lookup as GetSmallIcon but against the large cache, so one extension can hold a small
	/// and a large icon at once.
	/// </summary>
	public static Icon GetLargeIcon(string fileName) {
		if (fileName.Contains(".")) fileName = fileName.Substring(fileName.LastIndexOf("."));
		if (_largeIcons.ContainsKey(fileName)) return _largeIcons[fileName];

		Icon icon = GetFileIcon(fileName, false, true);
		_largeIcons.Add(fileName, icon);
		return icon;
	}
	/// <summary>
	/// Uses the whole file name for both the lookup and the PNG name, e.g. "a.txt" is saved once as
	/// SystemImageList.a.txt.png in the temp folder and that file is reused afterwards.
	/// </summary>
	public static string TempURLIconSmall(string fileName) {
		string path = string.Format(@"{0}SystemImageList.{1}.png", Path.GetTempPath(), fileName);
		if(!File.Exists(path)) {
			using(Icon icon = InternalGetSmallIcon(fileName))
			using(Bitmap bmp = icon.ToBitmap()) bmp.Save(path, ImageFormat.Png);
		}
		return string.Format("<img src=\"{0}\"/>", path);
	}
	/// <summary>
	/// Fetches straight from the shell, skipping the caches, so each call creates a new Icon.
	/// </summary>
	private static Icon InternalGetSmallIcon(string fileName) {
		return GetFileIcon(fileName, true, true);
	}
	private static Icon InternalGetLargeIcon(string fileName) {
		return GetFileIcon(fileName, false, true);
	}

	/// <summary>
	/// Gets system icon for path supplied
	/// </summary>
	/// <param name="path">full path to file</param>
	/// <param name="isSmallImage">
	///     true if: 16x16 icon should be returned;
	///     false if: 32x32 icon
	/// </param>
	/// <param name="useFileType">
	///     true if: icon for file type should be returned (path does not have to exist);
	///     false if: file must exist at path specified
	/// </param>
	public static Icon GetFileIcon(string path, bool isSmallImage, bool useFileType) {
		int flags = SHGFI_ICON;
	        if(isSmallImage) flags = flags | SHGFI_SMALLICON;

	        // The shell reads these attributes only when SHGFI_USEFILEATTRIBUTES is set; a bare
	        // extension like ".pdf" is not an existing directory, so it gets
	        // FILE_ATTRIBUTE_NORMAL.
	        int fileAttributes = 0;
	        if(useFileType) {
	        	flags = flags | SHGFI_USEFILEATTRIBUTES;
	        	if (Directory.Exists(path))
	            		fileAttributes= FILE_ATTRIBUTE_DIRECTORY;
			else fileAttributes=FILE_ATTRIBUTE_NORMAL;
	        }

		// Any exception from the call or from icon creation becomes null, so callers only need to
		// check for null.
		try {
			SHFILEINFO shfi = new SHFILEINFO();
			// Marshal.SizeOf gives the structure size that the API expects as cbFileInfo.
			IntPtr result=SHGetFileInfo(path, fileAttributes, out shfi, Marshal.SizeOf(shfi), flags);
			// Zero means the shell found nothing, and the caller receives null.
			if (result.ToInt32()==0) return null;
			Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
			DestroyIcon(shfi.hIcon);
			return icon;
		} catch {return null; }
	}
    }
}
