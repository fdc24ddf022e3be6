using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace XMLocalize
{
	/// <summary>
	/// Takes the texts of the ticked locales from a translated file (e.g. one made by Export)
	/// into the strings of the open file with the same IDs; empty texts are skipped. Only the
	/// locales the open file already has are offered, since only those are saved.
	/// </summary>
	public class frmImportTranslation : Form
	{
		public frmMain objMain;

		private XmlDocument doc = new XmlDocument();
		private CheckedListBox lstLocales = new CheckedListBox();
		private Button cmdImport = new Button();
		private Button cmdCancel = new Button();

		public frmImportTranslation()
		{
			lstLocales.SetBounds(12, 12, 200, 130);
			lstLocales.CheckOnClick = true;
			cmdImport.SetBounds(12, 150, 75, 23);
			cmdImport.Text = "Import";
			cmdImport.Click += cmdImport_Click;
			cmdCancel.SetBounds(137, 150, 75, 23);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lstLocales, cmdImport, cmdCancel });
			AcceptButton = cmdImport;
			CancelButton = cmdCancel;
			Text = "Import Translation";
			ClientSize = new Size(224, 185);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void Initialize(string FileName)
		{
			doc.Load(FileName);
			lstLocales.Items.Clear();
			foreach (XmlNode xnode in doc.DocumentElement.ChildNodes)
			{
				string locale = xnode.GetAttribute("ID");
				if (xnode.Name == "Locale" && locale != "English" && objMain.listLocales.Exists(li => li.Name == locale))
					lstLocales.Items.Add(locale, true);
			}
		}

		private void cmdImport_Click(object sender, EventArgs e)
		{
			int n = 0;
			foreach (string locale in lstLocales.CheckedItems)
			{
				foreach (XmlNode xnode in doc.SelectNodes("//Locale[@ID='" + locale + "']//String"))
				{
					LStrings theStrings = objMain.GetStrings(xnode.GetAttribute("ID"));
					string value = xnode.GetAttribute("Value").Trim();
					if (theStrings != null && value.Length > 0)
					{
						theStrings[locale] = value;
						n++;
					}
				}
			}
			objMain.Status(n + " strings imported.", false);
			DialogResult = DialogResult.OK;
		}
	}
}
