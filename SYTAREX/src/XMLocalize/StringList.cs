/*
 * A scrolling panel holds one docked StringBox per locale, with an "English" default box at the
 * top. Initialize rebuilds the boxes from a locale list and must run first, because the other
 * members read the box list. LoadStrings and SaveStrings copy text between the boxes and an
 * LStrings collection, keyed by locale name. Translate requests go from a box to
 * DoTranslateString, which fills that locale from the default text. The default box's own request
 * fills every empty locale instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using SYTAREX;
using SYTAREX.Services;
using System.Web;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace XMLocalize
{
	public class StringList : ScrollableControl
	{
		// control padding amount

		private const int PAD = 4;

		// events

		public event EventHandler DefaultChanged;

		private IContainer components;

		public StringList()
		{
			InitializeComponent();
		}

		// default string box

		private StringBox objStringBoxDefault;

		// string box collection

		private List<StringBox> mcolStrings;

		// show the default text

		public string DefaultValue
		{
			// Before Initialize has run there is no default box, so this reads as an empty string.
			get
			{
				if (objStringBoxDefault == null)
					return "";

				return objStringBoxDefault.LString;
			}
			set
			{
				// Before Initialize has run there is no default box, so an assigned value is
				// dropped.
				if (objStringBoxDefault == null)
					return;

				objStringBoxDefault.LString = value;
			}
		}

		// initialize the string box collection from the specified locales

		public void Initialize(List<LocaleInfo> Locales)
		{
			// Disposes the boxes from any earlier call, so calling Initialize again replaces the
			// boxes rather than adding to them.
			Clear();

			// get collection of locales

			mcolStrings = new List<StringBox>();
			var colLocales = new List<string>();

			if (Locales != null)
			{
				foreach (LocaleInfo objLocInfo in Locales)
					colLocales.Add(objLocInfo.Name);
			}

			// Sorting gives the locale boxes alphabetical order, whatever order the input list
			// had.
			colLocales.Sort();

			// create the controls

			objStringBoxDefault = AddStringBox("English");
			// The default box is added first. Each BringToFront in the closing loop moves a box to
			// the front of the z-order, so this box ends at the back. With top docking that places
			// it highest, with the sorted locales below it.
			objStringBoxDefault.Changed += TextChanged;
			objStringBoxDefault.ShowTranslateButton = false;

			if (Locales != null)
			{
				foreach (string strLocale in colLocales)
				{
					// Skipping "English" here avoids a second box for the default locale.
					if (strLocale != "English")
						AddStringBox(strLocale);
				}
			}

			// make sure the boxes are in the correct order

			foreach (StringBox objBox in mcolStrings)
				objBox.BringToFront();
		}

		// clear the collection

		private void Clear()
		{
			if (mcolStrings == null)
				return;

			// Takes the first box off each time until the list is empty, disposing each box as it
			// goes.
			while (mcolStrings.Count > 0)
			{
				StringBox objBox = mcolStrings[0];

				mcolStrings.Remove(objBox);
				objBox.Dispose();
				objBox = null;
			}
		}

		// add a new string box

		private StringBox AddStringBox(string Locale)
		{
			var objBox = new StringBox();

			objBox.Location = new Point(0, 0);
			objBox.Locale = Locale;
			objBox.Dock = DockStyle.Top;
			Controls.Add(objBox);

			mcolStrings.Add(objBox);

			// Every box, including the default, sends its translate requests to DoTranslateString.
			objBox.DoTranslate += DoTranslateString;

			return objBox;
		}

		// text changed

		private void TextChanged(object sender, EventArgs e)
		{
			// Only the default box is wired to this handler, so sender is always that box.
			// DefaultChanged is then raised with null event args.
			DefaultValue = ((StringBox) sender).LString;

			if (DefaultChanged != null)
				DefaultChanged(this, null);
		}

		// load from the specified collection

		public void LoadStrings(ref LStrings theStrings)
		{
			foreach (StringBox objBox in mcolStrings)
			{
				try
				{
					// A missing locale, or any other exception from the lookup, leaves that box
					// empty.
					objBox.LString = theStrings[objBox.Locale];
				}
				catch
				{
					objBox.LString = "";
				}
			}
		}

		// save to the specified collection

		public void SaveStrings(ref LStrings theStrings)
		{
			foreach (StringBox objBox in mcolStrings)
			{
				// Existing locale keys are overwritten and new ones are added. The saved text is
				// trimmed.
				if (theStrings.ContainsKey(objBox.Locale))
					theStrings[objBox.Locale] = objBox.LString.Trim();
				else
					theStrings.Add(objBox.Locale, objBox.LString.Trim());
			}
		}

		// translate all

		public void TranslateAll()
		{
			// The progress total counts the default box, but progress is only advanced for the
			// other boxes.
			Program.ProgressInit(mcolStrings.Count);

			// translate all strings

			foreach (StringBox objBox in mcolStrings)
			{
				if (objBox != objStringBoxDefault)
				{
					Program.ProgressInc("Translating " + objBox.Locale);

					// Only boxes that are empty after TrimCRLF and Trim are translated, so text
					// that is already there is kept.
					if (objBox.LString.TrimCRLF().Trim().Length == 0)
					{
						// translate the string

						objBox.LString = GoogleTranslator.Translate(objStringBoxDefault.LString, objBox.Locale, "English");
					}
				}
			}

			Program.Status();
		}

		public string TranslateString(string Default, string Locale)
		{
			// The result is trimmed, and the language pair comes from GetLangPair.
			return sytarexWeb.Translate(Default, GetLangPair(Locale)).Trim();
		}

		private void DoTranslateString(object sender)
		{
			// A request from the default box fills all empty locales instead of a single one.
			if (sender == objStringBoxDefault)
			{
				TranslateAll();
				return;
			}

			var objBox = (StringBox) sender;

			try
			{
				objBox.LString = GoogleTranslator.Translate(objStringBoxDefault.LString, objBox.Locale, "English");
			}
			catch (System.Net.WebException ex)
			{
				// The service can't be reached: the text stays as it was.
				MessageBox.Show(ex.Message, "Translate", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Gets the lang pair for the specified locale
		/// </summary>
		/// <remarks>English is always the source language</remarks>
		public sytarexWeb.LangPair GetLangPair(string Locale)
		{
			switch (Locale)
			{
				case "French":
					return sytarexWeb.LangPair.EnglishToFrench;
				case "German":
					return sytarexWeb.LangPair.EnglishToGerman;
				case "Italian":
					return sytarexWeb.LangPair.EnglishToItalian;
				case "Japanese":
					return sytarexWeb.LangPair.EnglishToJapanese;
				case "Korean":
					return sytarexWeb.LangPair.EnglishToKorean;
				case "Portuguese":
					return sytarexWeb.LangPair.EnglishToPortuguese;
				case "Spanish":
					return sytarexWeb.LangPair.EnglishToSpanish;
				case "Chinese":
					return sytarexWeb.LangPair.EnglishToChineseSimplified;
				case "Russian":
					return sytarexWeb.LangPair.EnglishToRussian;
				// Any unlisted locale, such as "Dutch", falls back to EnglishToFrench.
				default:
					return sytarexWeb.LangPair.EnglishToFrench;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only managed resources from the components container are released, and only when
			// disposing is true.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

	}
}
