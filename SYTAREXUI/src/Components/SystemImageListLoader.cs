/*
 * Fills an ImageList supplied by the caller with shell icons for file extensions, and uses the
 * list itself as the cache. ImageKey turns a path into a lowercase extension key and adds that
 * icon once. It takes small icons when the list is 16 by 16 and large ones otherwise, then returns
 * the key for use as an item's image key. GetSmallIcon, GetLargeIcon and GetFileIcon call
 * SHGetFileInfo directly, with no caching and no exception handling, so each call creates a new
 * Icon.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
namespace SYTAREX.UI.Components
{
	/// <summary>
	/// ImageList which loads the system image lists from ole32.dll.
	/// </summary>
	public class SystemImageListLoader : Component
	{
        #region SHGetFileInfo API constants and declarations
            /// <summary>
            /// uFlags bits for SHGetFileInfo; this class combines only SHGFI_ICON, SHGFI_SMALLICON
            /// and SHGFI_USEFILEATTRIBUTES, e.g. a small type icon uses 0x111.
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
                /// Layout must match the native SHFILEINFO, because Marshal.SizeOf of this struct
                /// is passed as cbFileInfo and the shell fills it by position.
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
        /// Must be assigned before ImageKey is called, because ImageKey dereferences it directly.
        /// </summary>
        private ImageList _imgList;

        public SystemImageListLoader() {

            InitializeComponent();
        }
        public SystemImageListLoader(System.ComponentModel.IContainer container) {

            container.Add(this);
            InitializeComponent();
        }
        private void InitializeComponent() {
        }
        public ImageList ImageList {
            get { return _imgList; }
            set { _imgList = value; }
        }
        /// <summary>
        /// Example: "C:\Jobs\Plan.DWG" gives Extension ".DWG", lowered to ".dwg", so "a.dwg" and
        /// "b.DWG" share one image; FileInfo only parses the path and never opens the file.
        /// </summary>
        public string ImageKey(string FileType) {
            FileInfo fi = new FileInfo(FileType);
            string key = fi.Extension.ToLower();
            string listKey = key.Length == 0 ? "." : key;
            if (!_imgList.Images.ContainsKey(listKey)) {
                // The size is compared exactly: 16x16 gets small icons, and any other size, such
                // as 32x32 or 24x24, gets large ones that the ImageList rescales to its ImageSize.
                if (_imgList.ImageSize == new Size(16, 16)) {
                    _imgList.Images.Add(listKey, SystemImageListLoader.GetSmallIcon(key));
                } else {
                    _imgList.Images.Add(listKey, SystemImageListLoader.GetLargeIcon(key));
                }
            }
            return listKey;
        }

        /// <summary>
        /// ImageKey passes only the extension key here, which works because useFileType is true and
        /// no file has to exist.
        /// </summary>
        public static Icon GetSmallIcon(string fileName)
        {
            return GetFileIcon(fileName, true, true);
        }

        public static Icon GetLargeIcon(string fileName)
        {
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
        public static Icon GetFileIcon(string path, bool isSmallImage, bool useFileType)
        {
            // Starts with SHGFI_ICON so the shell fills hIcon; SHGFI_SMALLICON selects the small
            // size.
            int flags = SHGFI_ICON;
            if (isSmallImage)
                flags = flags | SHGFI_SMALLICON;

            int fileAttributes = 0;
            if (useFileType)
            {
                flags = flags | SHGFI_USEFILEATTRIBUTES;
                // A bare extension is not an existing directory, so normal-file attributes are
                // used.
                if (Directory.Exists(path))
                    fileAttributes = FILE_ATTRIBUTE_DIRECTORY;
                else
                    fileAttributes = FILE_ATTRIBUTE_NORMAL;
            }

            SHFILEINFO shfi = new SHFILEINFO();
            //	Uses the SHGetFileInfo function to retrieve a handle to the icon
            //	that Windows displays for the file type.
            IntPtr result = SHGetFileInfo(path, fileAttributes, out shfi,
                Marshal.SizeOf(shfi), flags);

            // Zero means no information was found, and the caller gets null.
            if (result.ToInt32() == 0)
            {
                return null;
            }

            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            DestroyIcon(shfi.hIcon);

            return icon;
        }




	}
}
