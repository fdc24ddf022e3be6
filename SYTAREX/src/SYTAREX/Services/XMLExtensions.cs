using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

namespace SYTAREX.Services
{
	/// <summary>
	/// Reads and writes XML attributes using a fixed culture-independent number format, so files
	/// look the same whatever the machine locale.
	/// </summary>
	public static class XMLExtensions
	{
		private static NumberFormatInfo _DoubleNumberFormat;
		/// <summary>
		/// Built once on first use with "." as the decimal separator and "-" as the minus sign,
		/// giving text like "1.5" on any locale.
		/// </summary>
		public static NumberFormatInfo DoubleNumberFormat
		{
			get
			{
				if (_DoubleNumberFormat == null)
				{
					_DoubleNumberFormat = new NumberFormatInfo();
					_DoubleNumberFormat.NumberDecimalSeparator = ".";
					_DoubleNumberFormat.NumberGroupSeparator = ",";
					_DoubleNumberFormat.NegativeSign = "-";
					_DoubleNumberFormat.PositiveSign = "+";
					_DoubleNumberFormat.NumberDecimalDigits = 99;
				}
				return _DoubleNumberFormat;
			}
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, string Value)
		{
			// Reuses an existing attribute of the same name, so a second call overwrites the value
			// and no duplicate attribute is created.
			XmlAttribute Att = Parent.Attributes[Name];
			if (Att == null)
			{
				Att = Parent.OwnerDocument.CreateAttribute(Name);
				Parent.SetAttributeNode(Att);
			}
			Att.Value = Value;
			return Att;
		}

		/// <summary>
		/// A new attribute is placed before all existing ones, but an existing attribute keeps its
		/// current position and only gets a new value.
		/// </summary>
		public static XmlAttribute AddFirstAttribute(this XmlElement Parent, string Name, string Value)
		{
			XmlAttribute Att = Parent.Attributes[Name];
			if (Att == null)
			{
				Att = Parent.OwnerDocument.CreateAttribute(Name);
				if (Parent.Attributes.Count > 0)
				{
					Parent.Attributes.InsertBefore(Att, Parent.Attributes[0]);
				}
				else
				{
					Parent.Attributes.Append(Att);
				}
			}
			Att.Value = Value;
			return Att;
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, int Value)
		{
			return AddAttribute(Parent, Name, Value.ToString());
		}

		/// <summary>
		/// Booleans are stored as "1" or "0"; GetAttributeBool accepts those as well as "true" and
		/// "false" in any case.
		/// </summary>
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, bool Value)
		{
			string sValue = Value ? "1" : "0";
			return AddAttribute(Parent, Name, sValue);
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, double Value)
		{
			return AddAttribute(Parent, Name, Value.ToString(DoubleNumberFormat));
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, float Value)
		{
			return AddAttribute(Parent, Name, Value.ToString(DoubleNumberFormat));
		}

		/// <summary>
		/// Stored as the signed ARGB integer, so opaque colours come out negative;
		/// GetAttributeColor reads it back with int.Parse.
		/// </summary>
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Color Value)
		{
			return AddAttribute(Parent, Name, Value.ToArgb().ToString());
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Point Value)
		{
			return AddAttribute(Parent, Name, PointFormat(Value));
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Size Value)
		{
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}

		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, SizeF Value)
		{
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}

		/// <summary>
		/// Null is stored as an empty attribute, which the readers treat the same as a missing one.
		/// </summary>
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, DateTime? Value)
		{
			if (Value == null)
			{
				return AddAttribute(Parent, Name, "");
			}
			Date dt = new Date(Value);
			return AddAttribute(Parent, Name, dt.ToString());
		}

		/// <summary>
		/// Both a missing attribute and an empty value give Default. A node that is not an
		/// XmlElement gives a null from the cast, so the call throws.
		/// </summary>
		public static string GetAttributeString(this XmlNode Parent, string Name, string Default = "")
		{
			if (Parent == null) { return Default; }
			string Tem = (Parent as XmlElement).GetAttribute(Name);
			if (Tem.Length == 0) { return Default; }
			else { return Tem; }
		}

		public static DateTime? GetAttributeDate(this XmlNode Parent, string Name, DateTime? Default = new DateTime?())
		{
			if (Parent == null) { return Default; }
			string Tem = (Parent as XmlElement).GetAttribute(Name);
			if (Tem.Length == 0) { return Default; }
			// A value of zero or text that does not convert is taken as "no date" and Default is
			// returned.
			int i = SafeDataCaster.ToInt(Tem);
			if (i == 0) { return Default; }
			Date dt = new Date(SafeDataCaster.ToInt(Tem));
			return (DateTime)dt;
		}

		public static String GetAttribute(this XmlNode Parent, string Name, String Default = "")
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (Tem.Length == 0)
			{ return Default; }
			else
			{ return Tem; }
		}

		/// <summary>
		/// Text other than true, false, 1 or 0, an empty value included, gives Default.
		/// </summary>
		public static bool GetAttributeBool(this XmlNode Parent, string Name, bool Default = false)
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if ((String.Compare(Tem, "true", true) == 0) || (Tem == "1"))
			{ return true; }
			else if ((String.Compare(Tem, "false", true) == 0) || (Tem == "0"))
			{ return false; }
			return Default;
		}

		public static int GetAttributeInt(this XmlNode Parent, string Name, int Default = 0)
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			int Value;
			if (!int.TryParse(Tem, out Value)) { return Default; }
			return Value;
		}

		public static Int32 GetAttributeInt32(this XmlNode Parent, string Name, int Default = 0)
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			Int32 Value;
			if (!Int32.TryParse(Tem, out Value)) { return Default; }
			return Value;
		}

		/// <summary>
		/// Unlike GetAttributeDouble this parses with the current culture, so "1.5" can fail on a
		/// machine whose decimal separator is a comma.
		/// </summary>
		public static float GetAttributeFloat(this XmlNode Parent, string Name, float Default = 0f)
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			float Value;
			if (!float.TryParse(Tem, out Value)) { return Default; }
			return Value;
		}
		public static double GetAttributeDouble(this XmlNode Parent, string Name, double Default = 0)
		{
			if (Parent == null) { return Default; }
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			try
			{
				// Any parse failure, overflow included, is swallowed and Default is returned.
				return double.Parse(Tem, DoubleNumberFormat);
			}
			catch
			{ }
			return Default;
		}

		/// <summary>
		/// These and the point and size readers below have no null check on Parent, so a null node
		/// throws.
		/// </summary>
		public static Color GetAttributeColor(this XmlNode Parent, string Name)
		{ return GetAttributeColor(Parent, Name, Color.Empty); }
		public static Color GetAttributeColor(this XmlNode Parent, string Name, Color Default)
		{
			Color Cor = Default;
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			if (Tem.Length > 0)
			{
				try
				{
					Cor = Color.FromArgb(int.Parse(Tem));
				}
				catch
				{ }
			}
			return Cor;
		}

		/// <summary>
		/// Text that does not split into exactly two parts leaves Default unchanged, and text that
		/// fails to parse also gives Default.
		/// </summary>
		public static Point GetAttributePoint(this XmlNode Parent, string Name, Point Default)
		{
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			try
			{
				Point Lp = Default;
				PointParse(Tem, ref Lp);
				return Lp;
			}
			catch
			{ }
			return Default;
		}

		public static Size GetAttributeSize(this XmlNode Parent, string Name, Size Default)
		{
			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			try
			{
				Size Sz = Default;
				SizeParse(Tem, ref Sz);
				return Sz;
			}
			catch
			{ }
			return Default;
		}

		public static SizeF GetAttributeSizeF(this XmlNode Parent, string Name)
		{ return GetAttributeSizeF(Parent, Name, new SizeF()); }
		public static SizeF GetAttributeSizeF(this XmlNode Parent, string Name, SizeF Default)
		{

			String Tem = (Parent as XmlElement).GetAttribute(Name);
			if (string.IsNullOrEmpty(Tem)) { return Default; }
			try
			{
				SizeF Sz = Default;
				SizeParse(Tem, ref Sz);
				return Sz;
			}
			catch
			{ }
			return Default;
		}

		/// <summary>
		/// Width and height are joined by a comma, as in "640,480"; PointParse splits on that same
		/// comma.
		/// </summary>
		public static string SizeFormat(Size size)
		{ return size.Width.ToString(DoubleNumberFormat) + "," + size.Height.ToString(DoubleNumberFormat); }
		public static string SizeFormat(SizeF size)
		{ return size.Width.ToString(DoubleNumberFormat) + "," + size.Height.ToString(DoubleNumberFormat); }

		public static string PointFormat(Point Location)
		{ return Location.X.ToString(DoubleNumberFormat) + "," + Location.Y.ToString(DoubleNumberFormat); }
		public static string PointFormat(PointF Location)
		{ return Location.X.ToString(DoubleNumberFormat) + "," + Location.Y.ToString(DoubleNumberFormat); }
		public static string PointFormat(int X, int Y)
		{ return X.ToString(DoubleNumberFormat) + "," + Y.ToString(DoubleNumberFormat); }
		public static string PointFormat(float X, float Y)
		{ return X.ToString(DoubleNumberFormat) + "," + Y.ToString(DoubleNumberFormat); }

		public static void SizeParse(string PointString, ref Size size)
		{
			int X = size.Width;
			int Y = size.Height;
			PointParse(PointString, ref X, ref Y);
			size.Width = X;
			size.Height = Y;
		}

		public static void SizeParse(string PointString, ref SizeF size)
		{
			float X = size.Width;
			float Y = size.Height;
			PointParse(PointString, ref X, ref Y);
			size.Width = X;
			size.Height = Y;
		}

		public static void PointParse(string PointString, ref Point Location)
		{
			int X = Location.X;
			int Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}
		public static void PointParse(string PointString, ref PointF Location)
		{
			float X = Location.X;
			float Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}
		/// <summary>
		/// Only text with exactly two comma-separated parts is used; anything else leaves X and Y
		/// as they were. A part that does not parse throws, and the caller must catch it.
		/// </summary>
		public static void PointParse(string PointString, ref int X, ref int Y)
		{
			String[] Tem = PointString.Split(new char[] { ',' });
			if (Tem.Length == 2)
			{
				X = int.Parse(Tem[0], DoubleNumberFormat);
				Y = int.Parse(Tem[1], DoubleNumberFormat);
			}
		}
		public static void PointParse(string PointString, ref float X, ref float Y)
		{
			String[] Tem = PointString.Split(new char[] { ',' });
			if (Tem.Length == 2)
			{
				X = float.Parse(Tem[0], DoubleNumberFormat);
				Y = float.Parse(Tem[1], DoubleNumberFormat);
			}
		}

		/// <summary>
		/// Returns the first child whose name matches without regard to case, or null if none does.
		/// The foreach casts every child to XmlElement, so a text or comment child throws.
		/// </summary>
		public static XmlElement FindNode(this XmlNode Parent, String Name)
		{
			foreach (XmlElement El in Parent.ChildNodes)
			{
				if (String.Compare(Name, El.Name, true) == 0)
				{
					return El;
				}
			}
			return null;
		}

		/// <summary>
		/// An XmlDocument has no OwnerDocument, so it must create the element itself.
		/// </summary>
		public static XmlElement AddElement(this XmlNode Parent, string Name)
		{
			XmlElement El = null;
			if (Parent is XmlDocument)
			{
				El = ((XmlDocument)Parent).CreateElement(Name);
			}
			else
			{
				El = Parent.OwnerDocument.CreateElement(Name);
			}
			Parent.AppendChild(El);
			return El;
		}

		public static XmlElement AddElement(this XmlNode Parent, string Name, string Text)
		{
			XmlElement El = AddElement(Parent, Name);
			// Empty text leaves the element with no child text node; a null Text throws.
			if (Text.Length > 0)
			{
				El.InnerText = Text;
			}
			return El;
		}

		/// <summary>
		/// Attribs holds name/value pairs in turn; an odd count throws on the missing last value.
		/// </summary>
		public static XmlElement AddElement(this XmlNode Parent, string Name, string Text, params string[] Attribs)
		{
			XmlElement El = AddElement(Parent, Name, Text);
			for (var i = 0; i < Attribs.Length; i += 2)
			{
				AddAttribute(El, Attribs[i], Attribs[i + 1]);
			}
			return El;
		}

		public static bool AttributeExists(this XmlNode Parent, string Name)
		{ return (Parent as XmlElement).HasAttribute(Name); }
		public static bool AttributeExists(this XmlElement Parent, string Name)
		{ return ((XmlElement)Parent).HasAttribute(Name); }
	}
}
