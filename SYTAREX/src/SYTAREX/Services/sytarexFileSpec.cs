using System;
using System.IO;

namespace SYTAREX.Services
{
	/// <summary>
	/// Splits a file spec into path (always ending with a backslash once set), base name and
	/// extension without its dot.
	/// </summary>
	public struct sytarexFileSpec
	{
		private string mstrExtn;
		private string mstrName;
		private string mstrPath;

		#region Actors
		/// <summary>
		/// Adds " 2", " 3" and so on before the extension until no file has that name: report.txt
		/// becomes "report 2.txt".
		/// </summary>
		public static string UniqueFileName(String FileSpec)
		{
			if (File.Exists(FileSpec) == false) { return FileSpec; }
			int Cnt = 2;
			sytarexFileSpec FS = new sytarexFileSpec(FileSpec);
			// A name with no extension still gains a trailing dot here, as in "notes 2.".
			string TemFName = string.Format("{0}{1} {2}.{3}", FS.Path, FS.Name, Cnt, FS.Extn);
			while (File.Exists(TemFName))
			{
				Cnt++;
				TemFName = string.Format("{0}{1} {2}.{3}", FS.Path, FS.Name, Cnt, FS.Extn);
			}
			return TemFName;
		}
		public static string ScrubFileName(string FileName)
		{
			sytarexFileSpec FS = new sytarexFileSpec(FileName);
			return string.Format("{0}{1}.{2}", FS.Path.Trim(), FS.Name.Trim(), FS.Extn.Trim());
		}

		public sytarexFileSpec(string FileSpec)
		{ mstrPath = ""; mstrName = ""; mstrExtn = ""; ParseFileSpec(FileSpec); }
		public string FileSpec
		{
			get
			{
				return string.Format("{0}{1}.{2}", Path.Trim(), Name.Trim(), Extn.Trim());
			}
			set
			{ ParseFileSpec(value); }
		}

		public String Path
		{
			set
			{
				mstrPath = value;
				if (!mstrPath.EndsWith("\\"))
				{
					mstrPath += "\\";
				}
			}
			get
			{ return mstrPath; }
		}
		public String Name
		{
			get
			{ return mstrName; }
			set
			{ mstrName = value; }
		}
		public String Extn
		{
			get
			{ return mstrExtn; }
			set
			{ mstrExtn = value.Replace(".", ""); }
		}
		public String FullName
		{
			set
			{
				String Tem = value;
				// Only the last dot is treated as the separator: archive.tar.gz gives the name
				// archive.tar and the extension gz.
				int I = Tem.LastIndexOf('.');
				if (I > -1)
				{
					Name = Tem.Substring(0, I);
					Extn = Tem.Substring(I + 1);
				}
				else
				{
					Name = Tem;
				}
			}
			get
			{
				String Tem = mstrName;
				if (mstrExtn.Length > 0)
				{ Tem += "." + mstrExtn; }
				return Tem;
			}
		}
		private void ParseFileSpec(String FileSpec)
		{
			mstrPath = "";
			mstrName = "";
			mstrExtn = "";
			// Forward slashes are normalised first so that both separators split path from name.
			FileSpec = FileSpec.Replace('/', '\\');
			int i = FileSpec.LastIndexOf('\\');
			if (i > -1)
			{
				FullName = FileSpec.Substring(i + 1);
				Path = FileSpec.Substring(0, i + 1);
			}
			else
			{
				FullName = FileSpec;
			}
		}
		public static string ExtractPath(string FileSpec)
		{
			sytarexFileSpec FS = new sytarexFileSpec(FileSpec);
			return FS.Path;
		}
		public static string ExtractName(string FileSpec)
		{
			sytarexFileSpec FS = new sytarexFileSpec(FileSpec);
			return FS.Name;
		}
		public static string ExtractFullName(string FileSpec)
		{
			sytarexFileSpec FS = new sytarexFileSpec(FileSpec);
			return FS.Name + "." + FS.Extn;
		}
		public static string ExtractExtn(string FileSpec)
		{
			sytarexFileSpec FS = new sytarexFileSpec(FileSpec);
			return FS.Extn;
		}
		/// <summary>
		/// Each unit is used only when the size is strictly greater than its threshold, so exactly
		/// 1024 gives "1024 Bytes", while 1536 gives "1.50 KB".
		/// </summary>
		public static string FormatFileSize(long FileSize)
		{
			if (FileSize > (1024L * 1024L * 1024L * 1024L))
			{ return ((double)FileSize / (double)(1.099511627776e12)).ToString("0.00 TB"); }
			else if (FileSize > (1024L * 1024L * 1024L))
			{ return ((double)FileSize / (double)(1.073741824e9)).ToString("0.00 GB"); }
			else if (FileSize > (1024L * 1024L))
			{ return ((double)FileSize / (double)(1.048576e6)).ToString("0.00 MB"); }
			else if (FileSize > (1024L))
			{ return ((double)FileSize / (double)(1024.0)).ToString("0.00 KB"); }
			return FileSize + " Bytes";
		}
		#endregion Class
	}
}
