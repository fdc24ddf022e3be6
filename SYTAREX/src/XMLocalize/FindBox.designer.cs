using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace XMLocalize
{
	/// <summary>
	/// Summary description for Find.
	/// </summary>
	public class FindBox : UserControl
	{
		public frmMain objMain;

		public FindBox()
		{
			InitializeComponent();
		}

		#region Find
		private ListViewItem mobjListViewItem;

		private void cmdFind_Click(object sender, System.EventArgs e)
		{
			FindString(txtString.Text);
		}

		private void FindString(string theString)
		{
			//clears the listview before find
			lstResults.Items.Clear();
			FindStringNode(objMain.GetRootNode(), theString.ToLower());
			// if the selected index was set to some list view item
			// and it disappears during a latest search, make sure
			//the index is Null and adding a new list item is safe.
			mobjListViewItem = null;
		}

		private void FindStringNode(TreeNode tnode, string theString)
		{
			foreach (TreeNode child in tnode.Nodes)
			{
				if (child.Tag != null)
				{
					LStrings strings = (LStrings)child.Tag;
					foreach (string lKey in strings.Keys)
					{
						string s = strings[lKey];
						if (s.ToLower().Contains(theString))
						{
							ListViewItem item = lstResults.Items.Add(child.Name);
							item.SubItems.Add(lKey);
							item.SubItems.Add(s);
						}
					}
				}
				FindStringNode(child, theString);
			}
		}

		private void lstResults_Resize(object sender, System.EventArgs e)
		{
			lstResults.Columns[2].Width = lstResults.Width - lstResults.Columns[1].Width - lstResults.Columns[0].Width - 22;
		}

		private void lstResults_DoubleClick(object sender, System.EventArgs e)
		{
			if (mobjListViewItem == null)
			{
				return;
			}

			objMain.LocateString(mobjListViewItem.Text);
		}

		private void lstResults_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				mobjListViewItem = lstResults.SelectedItems[0];
			}
			catch
			{
				mobjListViewItem = null;
			}
		}

		private void FindBox_Load(object sender, System.EventArgs e)
		{
			lstResults_Resize(sender, e);
		}

		private void FindBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				cmdFind_Click(sender, e);
			}
		}
		#endregion

		#region Component Designer generated code
		private IContainer components;
		private ListView lstResults;
		private ColumnHeader hID;
		private ColumnHeader hLocale;
		private ColumnHeader hString;
		private Button cmdFind;
		private TextBox txtString;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lstResults = new ListView();
			this.hID = new ColumnHeader();
			this.hLocale = new ColumnHeader();
			this.hString = new ColumnHeader();
			this.cmdFind = new Button();
			this.txtString = new TextBox();
			this.SuspendLayout();
			// 
			// lstResults
			// 
			this.lstResults.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.lstResults.Columns.AddRange(new ColumnHeader[] {
				this.hID,
				this.hLocale,
				this.hString});
			this.lstResults.Font = new Font("Arial Unicode MS", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lstResults.FullRowSelect = true;
			this.lstResults.GridLines = true;
			this.lstResults.Location = new Point(0, 0);
			this.lstResults.Name = "lstResults";
			this.lstResults.Size = new Size(889, 245);
			this.lstResults.TabIndex = 8;
			this.lstResults.UseCompatibleStateImageBehavior = false;
			this.lstResults.View = View.Details;
			this.lstResults.DoubleClick += new System.EventHandler(this.lstResults_DoubleClick);
			this.lstResults.Resize += new System.EventHandler(this.lstResults_Resize);
			this.lstResults.SelectedIndexChanged += new System.EventHandler(this.lstResults_SelectedIndexChanged);
			this.lstResults.Click += new System.EventHandler(this.lstResults_DoubleClick);
			// 
			// hID
			// 
			this.hID.Text = "ID";
			// 
			// hLocale
			// 
			this.hLocale.Text = "Locale";
			// 
			// hString
			// 
			this.hString.Text = "String";
			// 
			// cmdFind
			// 
			this.cmdFind.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cmdFind.Location = new Point(814, 248);
			this.cmdFind.Name = "cmdFind";
			this.cmdFind.Size = new Size(75, 23);
			this.cmdFind.TabIndex = 7;
			this.cmdFind.Text = "Find";
			this.cmdFind.UseVisualStyleBackColor = true;
			this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
			// 
			// txtString
			// 
			this.txtString.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtString.Location = new Point(0, 251);
			this.txtString.Name = "txtString";
			this.txtString.Size = new Size(808, 20);
			this.txtString.TabIndex = 6;
			this.txtString.KeyDown += new KeyEventHandler(this.FindBox_KeyDown);
			// 
			// FindBox
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lstResults);
			this.Controls.Add(this.cmdFind);
			this.Controls.Add(this.txtString);
			this.Name = "FindBox";
			this.Size = new Size(889, 273);
			this.Load += new System.EventHandler(this.FindBox_Load);
			this.KeyDown += new KeyEventHandler(this.FindBox_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
