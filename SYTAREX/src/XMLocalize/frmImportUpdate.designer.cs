using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace XMLocalize
{
	public class frmImportUpdate : Form
	{
		public frmMain objMain;

		#region Constructor
		public frmImportUpdate()
		{
			InitializeComponent();
		}
		#endregion

		#region Import File
		XmlDocument doc = new XmlDocument();
		string mstrImportFileName = "";

		public void Initialize(string FileName)
		{
			mstrImportFileName = FileName;
			doc.Load(FileName);

			Import();
		}

		private void AutoSizeColumns()
		{
			// resize the columns
			Size rect = lstStrings.ClientSize;
			int width = (rect.Width - lstStrings.Columns[0].Width - lstStrings.Columns[1].Width)/2;
			lstStrings.Columns[2].Width = width;
			lstStrings.Columns[3].Width = width;
		}


		private void frmImportUpdate_Load(object sender, System.EventArgs e)
		{
			AutoSizeColumns();
		}

		private void Import()
		{
			lstStrings.Items.Clear();
			XmlElement root = doc.DocumentElement;
			//first level is Locale
			foreach (XmlElement ele in root.ChildNodes)
			{
				LoadLocaleNode(ele, ele.Attributes.GetNamedItem("ID").Value);
			}
			cmdUpdate.Enabled = false; 
		}

		private void LoadLocaleNode(XmlNode Parent, string Locale)
		{
			foreach (XmlNode node in Parent.ChildNodes)
			{
				if (node.Name == "String")
				{
					string strID = node.Attributes.GetNamedItem("ID").Value;
					string strValue = node.Attributes.GetNamedItem("Value").Value.Trim();
					LStrings obj = objMain.GetStrings(strID);
					if (obj != null)
					{
						try
						{
							if (obj.ContainsKey(Locale))
							{
								string objStrVal = obj[Locale].Trim();
								if (objStrVal != strValue)
								{
									ListViewItem lstItem = lstStrings.Items.Add(strID);
									lstItem.SubItems.Add(Locale);
									lstItem.SubItems.Add(obj[Locale]);
									lstItem.SubItems.Add(strValue);
									lstItem.ToolTipText = objMain.GetStringLocation(strID);
								}
							}
							else
							{//string has no value for this locale yet. Hence list it as new.
								ListViewItem lstItem = lstStrings.Items.Add(strID);
								lstItem.SubItems.Add(Locale);
								lstItem.SubItems.Add("");
								lstItem.SubItems.Add(strValue);
								lstItem.ToolTipText = objMain.GetStringLocation(strID);
							}
						}
						catch (System.Exception excep) { }
					}
				}

				//load child nodes
				LoadLocaleNode(node, Locale);
			}
		}

		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			if (lstStrings.SelectedItems.Count == 0)
				return;
			
			int indx = lstStrings.SelectedItems[0].Index;

			foreach (ListViewItem item in lstStrings.SelectedItems)
			{
				LStrings obj = objMain.GetStrings(item.Text);
				if (lstStrings.SelectedItems.Count == 1 && txtNew.Text.Length > 0)
				{
					obj[item.SubItems[1].Text] = txtNew.Text;
				}
				else
				{
					obj[item.SubItems[1].Text] = item.SubItems[3].Text;
				}
			}

			Import();

			if (lstStrings.Items.Count > 0)
			{
				if (indx < lstStrings.Items.Count)
				{
					lstStrings.Items[indx].Selected = true;
				}
				else
				{
					lstStrings.Items[lstStrings.Items.Count - 1].Selected = true;
				}
			}
		}

		private void lstStrings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstStrings.SelectedItems.Count > 0)
			{
				txtOld.Text = lstStrings.SelectedItems[0].SubItems[2].Text;
				txtNew.Text = lstStrings.SelectedItems[0].SubItems[3].Text;
			}

			cmdUpdate.Enabled = lstStrings.SelectedItems.Count > 0;
		}

		private void cmdUpdateAll_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in lstStrings.Items)
			{
				LStrings obj = objMain.GetStrings(item.Text);
				obj[item.SubItems[1].Text] = item.SubItems[3].Text;
			}

			Import();
		}

		private void lstStrings_Resize(object sender, System.EventArgs e)
		{
			AutoSizeColumns();
		}

		#endregion

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		#region Windows Form Designer generated code
		private IContainer components;
		private ListView lstStrings;
		private ColumnHeader hID;
		private ColumnHeader hDefault;
		private ColumnHeader hOld;
		private ColumnHeader hNew;
		private Button cmdUpdate;
		private Button cmdUpdateAll;
		private TextBox txtOld;
		private TableLayoutPanel tableLayoutPanel1;
		private TextBox txtNew;
		private SplitContainer splitMain;
		private PictureBox pictureBox1;
		private Button cmdClose;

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmImportUpdate));
			this.lstStrings = new ListView();
			this.hID = new ColumnHeader();
			this.hDefault = new ColumnHeader();
			this.hOld = new ColumnHeader();
			this.hNew = new ColumnHeader();
			this.cmdUpdate = new Button();
			this.cmdUpdateAll = new Button();
			this.txtOld = new TextBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.txtNew = new TextBox();
			this.splitMain = new SplitContainer();
			this.pictureBox1 = new PictureBox();
			this.cmdClose = new Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lstStrings
			// 
			this.lstStrings.Columns.AddRange(new ColumnHeader[] {
				this.hID,
				this.hDefault,
				this.hOld,
				this.hNew});
			this.lstStrings.Dock = DockStyle.Fill;
			this.lstStrings.Font = new Font("Arial Unicode MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lstStrings.FullRowSelect = true;
			this.lstStrings.GridLines = true;
			this.lstStrings.HideSelection = false;
			this.lstStrings.Location = new Point(0, 0);
			this.lstStrings.Name = "lstStrings";
			this.lstStrings.ShowItemToolTips = true;
			this.lstStrings.Size = new Size(910, 472);
			this.lstStrings.TabIndex = 3;
			this.lstStrings.UseCompatibleStateImageBehavior = false;
			this.lstStrings.View = View.Details;
			this.lstStrings.Resize += new System.EventHandler(this.lstStrings_Resize);
			this.lstStrings.SelectedIndexChanged += new System.EventHandler(this.lstStrings_SelectedIndexChanged);
			this.lstStrings.DoubleClick += new System.EventHandler(this.cmdUpdate_Click);
			// 
			// hID
			// 
			this.hID.Text = "ID";
			// 
			// hDefault
			// 
			this.hDefault.Text = "Locale";
			this.hDefault.Width = 72;
			// 
			// hOld
			// 
			this.hOld.Text = "Old";
			// 
			// hNew
			// 
			this.hNew.Text = "New";
			// 
			// cmdUpdate
			// 
			this.cmdUpdate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.cmdUpdate.Location = new Point(15, 542);
			this.cmdUpdate.Name = "cmdUpdate";
			this.cmdUpdate.Size = new Size(75, 23);
			this.cmdUpdate.TabIndex = 4;
			this.cmdUpdate.Text = "Update";
			this.cmdUpdate.UseVisualStyleBackColor = true;
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			// 
			// cmdUpdateAll
			// 
			this.cmdUpdateAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.cmdUpdateAll.Location = new Point(96, 542);
			this.cmdUpdateAll.Name = "cmdUpdateAll";
			this.cmdUpdateAll.Size = new Size(75, 23);
			this.cmdUpdateAll.TabIndex = 5;
			this.cmdUpdateAll.Text = "Update All";
			this.cmdUpdateAll.UseVisualStyleBackColor = true;
			this.cmdUpdateAll.Click += new System.EventHandler(this.cmdUpdateAll_Click);
			// 
			// txtOld
			// 
			this.txtOld.Dock = DockStyle.Fill;
			this.txtOld.Location = new Point(0, 0);
			this.txtOld.Margin = new Padding(0);
			this.txtOld.Multiline = true;
			this.txtOld.Name = "txtOld";
			this.txtOld.ScrollBars = ScrollBars.Vertical;
			this.txtOld.Size = new Size(445, 48);
			this.txtOld.TabIndex = 6;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.txtNew, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtOld, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 1, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(910, 48);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// txtNew
			// 
			this.txtNew.Dock = DockStyle.Fill;
			this.txtNew.Location = new Point(465, 0);
			this.txtNew.Margin = new Padding(0);
			this.txtNew.Multiline = true;
			this.txtNew.Name = "txtNew";
			this.txtNew.ScrollBars = ScrollBars.Vertical;
			this.txtNew.Size = new Size(445, 48);
			this.txtNew.TabIndex = 8;
			// 
			// splitMain
			// 
			this.splitMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.splitMain.Location = new Point(15, 12);
			this.splitMain.Name = "splitMain";
			this.splitMain.Orientation = Orientation.Horizontal;
			// 
			// splitMain.Panel1
			// 
			this.splitMain.Panel1.Controls.Add(this.lstStrings);
			// 
			// splitMain.Panel2
			// 
			this.splitMain.Panel2.Controls.Add(this.tableLayoutPanel1);
			this.splitMain.Size = new Size(910, 524);
			this.splitMain.SplitterDistance = 472;
			this.splitMain.TabIndex = 8;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Image = global::XMLocalize.Properties.Resources.RightArrow;
			this.pictureBox1.Location = new Point(448, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(14, 42);
			this.pictureBox1.TabIndex = 9;
			this.pictureBox1.TabStop = false;
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cmdClose.DialogResult = DialogResult.Cancel;
			this.cmdClose.Location = new Point(850, 542);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new Size(75, 23);
			this.cmdClose.TabIndex = 9;
			this.cmdClose.Text = "Close";
			this.cmdClose.UseVisualStyleBackColor = true;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// frmImportUpdate
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new Size(937, 577);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.cmdUpdateAll);
			this.Controls.Add(this.cmdUpdate);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmImportUpdate";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import Update";
			this.Load += new System.EventHandler(this.frmImportUpdate_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.ResumeLayout(false);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}

}
