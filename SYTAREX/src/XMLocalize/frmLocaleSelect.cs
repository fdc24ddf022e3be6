using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XMLocalize
{
	/// <summary>
	/// Asks for one locale from a list; English is left out, since it is the source language.
	/// </summary>
	public class frmLocaleSelect : Form
	{
		public frmMain objMain;

		private ListBox lstLocales = new ListBox();
		private Button cmdOK = new Button();
		private Button cmdCancel = new Button();

		public frmLocaleSelect()
		{
			lstLocales.SetBounds(12, 12, 200, 160);
			lstLocales.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstLocales.DoubleClick += (s, e) => { if (lstLocales.SelectedItem != null) DialogResult = DialogResult.OK; };
			cmdOK.SetBounds(12, 180, 75, 23);
			cmdOK.DialogResult = DialogResult.OK;
			cmdCancel.SetBounds(137, 180, 75, 23);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdOK.Anchor = cmdCancel.Anchor = AnchorStyles.Bottom;
			Controls.AddRange(new Control[] { lstLocales, cmdOK, cmdCancel });
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			ClientSize = new Size(224, 215);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void InitList(string Title, string OKCaption, List<LocaleInfo> Locales)
		{
			Text = Title;
			cmdOK.Text = OKCaption;
			lstLocales.Items.Clear();
			if (Locales == null) return;
			foreach (LocaleInfo li in Locales)
				if (li.Name != "English")
					lstLocales.Items.Add(li.Name);
			if (lstLocales.Items.Count > 0)
				lstLocales.SelectedIndex = 0;
		}

		/// <summary>
		/// The chosen locale, or "" when none is selected.
		/// </summary>
		public string Locale => lstLocales.SelectedItem as string ?? "";
	}
}
