using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMLocalize
{
	/// <summary>
	/// Replaces text in every string of one locale.
	/// </summary>
	public class frmReplace : Form
	{
		public frmMain objMain;

		private TextBox txtFind = new TextBox();
		private TextBox txtReplace = new TextBox();
		private ComboBox cboLocale = new ComboBox();
		private Button cmdReplaceAll = new Button();
		private Button cmdClose = new Button();
		private Label lblResult = new Label();

		public frmReplace()
		{
			string[] captions = { "Find what:", "Replace with:", "Locale:" };
			Control[] boxes = { txtFind, txtReplace, cboLocale };
			for (int i = 0; i < 3; i++)
			{
				Controls.Add(new Label { Text = captions[i], Bounds = new Rectangle(12, 15 + i * 28, 80, 20) });
				boxes[i].SetBounds(95, 12 + i * 28, 250, 20);
				Controls.Add(boxes[i]);
			}
			cboLocale.DropDownStyle = ComboBoxStyle.DropDownList;
			lblResult.SetBounds(12, 100, 160, 20);
			cmdReplaceAll.SetBounds(189, 96, 75, 23);
			cmdReplaceAll.Text = "Replace All";
			cmdReplaceAll.Click += cmdReplaceAll_Click;
			cmdClose.SetBounds(270, 96, 75, 23);
			cmdClose.Text = "Close";
			cmdClose.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lblResult, cmdReplaceAll, cmdClose });
			AcceptButton = cmdReplaceAll;
			CancelButton = cmdClose;
			Text = "Replace";
			ClientSize = new Size(357, 131);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void Initialize()
		{
			cboLocale.Items.Clear();
			if (objMain.listLocales != null)
				foreach (LocaleInfo li in objMain.listLocales)
					cboLocale.Items.Add(li.Name);
			if (cboLocale.Items.Count > 0)
				cboLocale.SelectedIndex = 0;
			// Selecting the root commits the open string panel, so the replace sees its text and
			// the next selection shows the result.
			TreeNode root = objMain.GetRootNode();
			if (root != null)
				root.TreeView.SelectedNode = root;
		}

		private void cmdReplaceAll_Click(object sender, EventArgs e)
		{
			if (txtFind.Text.Length == 0)
				return;
			string locale = cboLocale.Text;
			int n = 0;
			foreach (TreeNode tnode in frmExport.StringNodes(objMain))
			{
				LStrings theStrings = (LStrings)tnode.Tag;
				string s;
				if (theStrings.TryGetValue(locale, out s) && s.Contains(txtFind.Text))
				{
					theStrings[locale] = s.Replace(txtFind.Text, txtReplace.Text);
					// The caption shows the start of the English text.
					if (locale == "English")
						tnode.Text = tnode.Text.Replace(txtFind.Text, txtReplace.Text);
					n++;
				}
			}
			lblResult.Text = n + " strings changed.";
		}
	}
}
