using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace XMLocalize
{
	/// <summary>
	/// Writes one locale's strings, beside their English text, to a file in the editor's own
	/// format (without groups) for a translator; Import Translation reads it back.
	/// </summary>
	public class frmExport : Form
	{
		public frmMain objMain;

		private ComboBox cboLocale = new ComboBox();
		private CheckBox chkMissing = new CheckBox();
		private Button cmdExport = new Button();
		private Button cmdCancel = new Button();
		private SaveFileDialog dlgSave = new SaveFileDialog();

		public frmExport()
		{
			Controls.Add(new Label { Text = "Locale:", Bounds = new Rectangle(12, 15, 60, 20) });
			cboLocale.SetBounds(75, 12, 170, 20);
			cboLocale.DropDownStyle = ComboBoxStyle.DropDownList;
			chkMissing.SetBounds(12, 42, 233, 20);
			chkMissing.Text = "Only strings not yet translated";
			cmdExport.SetBounds(89, 72, 75, 23);
			cmdExport.Text = "Export...";
			cmdExport.Click += cmdExport_Click;
			cmdCancel.SetBounds(170, 72, 75, 23);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { cboLocale, chkMissing, cmdExport, cmdCancel });
			dlgSave.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			AcceptButton = cmdExport;
			CancelButton = cmdCancel;
			Text = "Export";
			ClientSize = new Size(257, 107);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (objMain.listLocales != null)
				foreach (LocaleInfo li in objMain.listLocales)
					if (li.Name != "English")
						cboLocale.Items.Add(li.Name);
			if (cboLocale.Items.Count > 0)
				cboLocale.SelectedIndex = 0;
			cmdExport.Enabled = cboLocale.Items.Count > 0;
		}

		private void cmdExport_Click(object sender, EventArgs e)
		{
			if (dlgSave.ShowDialog(this) != DialogResult.OK)
				return;
			string locale = cboLocale.Text;
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.AddElement("Localization", "", "App", objMain.GetRootNode().Text, "Default", "English");
			XmlElement english = root.AddElement("Locale", "", "ID", "English", "Font", "");
			XmlElement target = root.AddElement("Locale", "", "ID", locale, "Font", objMain.listLocales.Find(li => li.Name == locale).Font);
			foreach (TreeNode tnode in StringNodes(objMain))
			{
				LocaleTableItem item = new LocaleTableItem(tnode, locale);
				if (chkMissing.Checked && item.LocalizedString.Length > 0)
					continue;
				english.AddElement("String", "", "ID", item.StringID, "Value", item.Default);
				if (item.LocalizedString.Length > 0)
					target.AddElement("String", "", "ID", item.StringID, "Value", item.LocalizedString);
			}
			doc.Save(dlgSave.FileName);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The string nodes below Parent (below the app node when null), in tree order.
		/// </summary>
		internal static IEnumerable<TreeNode> StringNodes(frmMain Main, TreeNode Parent = null)
		{
			Parent = Parent ?? Main.GetRootNode();
			if (Parent == null)
				yield break;
			foreach (TreeNode tnode in Parent.Nodes)
			{
				if (Main.IsNodeString(tnode))
					yield return tnode;
				foreach (TreeNode t in StringNodes(Main, tnode))
					yield return t;
			}
		}
	}
}
