/*
 * The locale model: a LocaleInfo per Locale element of the file, an LStrings per string ID
 * (locale name to text) and the StringTable of them all by ID, merged while loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace XMLocalize
{
	/// <summary>
	/// Sorted by name, so the editor and the locale menus list the locales alphabetically.
	/// </summary>
	public class LocaleInfo : IComparable<LocaleInfo>
	{
		public string Name = "";
		public string Font = "";

		public int CompareTo(LocaleInfo other)
		{
			return string.Compare(Name, other.Name);
		}
	}

	public class LStrings : Dictionary<string, string>
	{
	}

	public class StringTable : Dictionary<string, LStrings>
	{
	}

	/// <summary>
	/// One grid row: a string node's English text and its text for one locale, read from and
	/// written to the node's LStrings; a missing text reads as "".
	/// </summary>
	public class LocaleTableItem
	{
		TreeNode _node;
		string _locale;

		public LocaleTableItem(TreeNode Node, string Locale)
		{
			_node = Node;
			_locale = Locale;
		}

		LStrings Strings => (LStrings)_node.Tag;

		public string StringID => _node.Name;

		public string Default => Text("English");

		public string LocalizedString
		{
			get => Text(_locale);
			set => Strings[_locale] = value;
		}

		string Text(string Locale)
		{
			string s;
			return Strings.TryGetValue(Locale, out s) ? s : "";
		}
	}
}
