/*
 * Edits the options that the main form reads back: three check boxes and a list of target locales,
 * each with an optional font name. The owner calls InitLocaleList with the main form before
 * showing the dialog, which fills the list from frmMain.listLocales and keeps that form for later
 * writes. OK saves the check box values through FormSetting, rebuilds the locale list with English
 * first, writes it back to the main form and hides the dialog. Cancel reloads the saved check box
 * values and hides. The form is hidden rather than closed, so the owner can keep reading its
 * properties afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.Xsl;
using System.Resources;
using SYTAREX.Services;
using static SYTAREX.Services.sytarexRegistry;

namespace XMLocalize
{
	/// <summary>
	/// Encapsulates the Options dialog box.
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by InitLocaleList, which must run before OK or Add is used, since both go
		/// through this reference.
		/// </summary>
		public frmMain objMain;
		
			
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.CheckBox chkAutoTranslate;

		
		private System.Windows.Forms.CheckBox chkCopyNewStrings;
		private System.Windows.Forms.FontDialog dlgFont;
		private SYTAREX.UI.Graphite.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkOpenLast;
		private SYTAREX.UI.Graphite.GroupBox groupBox2;
		private System.Windows.Forms.ListView lstLocales;
		private System.Windows.Forms.ColumnHeader colLocale;
		private System.Windows.Forms.ColumnHeader colFont;
		private System.Windows.Forms.ToolStrip toolbarLocale;
		private System.Windows.Forms.ToolStripButton cmdLocaleAdd;
		private System.Windows.Forms.ToolStripButton cmdLocaleDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton cmdLocaleFont;

		public frmOptions()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clears the list before refilling, so calling it again never adds duplicate rows. A null
		/// listLocales leaves the list empty.
		/// </summary>
		public void InitLocaleList(frmMain objMain) {
			this.objMain = objMain;

			lstLocales.Items.Clear();
			if (objMain.listLocales == null) return;

			foreach (LocaleInfo info in objMain.listLocales) {
				//we don't want English, since that's the source language anyway.
				if (info.Name != "English") {
					ListViewItem item = lstLocales.Items.Add(info.Name);
					// Every row gets exactly one subitem, the font name at index 1, which the font
					// and OK handlers rely on.
					item.SubItems.Add(info.Font);
				}
			}

		}

		#region general methods
		#region form events
		private void frmOptions_Load(object sender, System.EventArgs e)
		{
			FormSetting.LoadConstituentValues(this);
		}
		#endregion

		#region save buttons
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Check box values are saved before the locale list is rebuilt, and the locale list
			// itself is not stored here.
			FormSetting.SaveConstituentValues(this);
			List<LocaleInfo> listLocales = new List<LocaleInfo>();
			LocaleInfo info = new LocaleInfo();

			//first add the English locale, since we always need to have that info
			info.Name = "English"; listLocales.Add(info);

			//now add the other locales, including their font info
			foreach(ListViewItem item in lstLocales.Items) {
				info = new LocaleInfo();
				info.Name = item.Text;
				info.Font = item.SubItems[1].Text;
				listLocales.Add(info);
			}

			// Replaces the main form's list outright, so removing a row here drops that locale
			// there.
			objMain.listLocales = listLocales;

			// Ending the dialog this way hides it (Mono enables the owner again, which Hide alone does not) and keeps
			// the instance and its check box state alive for the AutoTranslate, CopyNewStrings and AutoOpen getters.
			DialogResult = DialogResult.OK;
		}
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Restores the check box values saved by the last OK, which undoes any unsaved ticks.
			FormSetting.LoadConstituentValues(this);
			Hide();
		}
		#endregion
		#endregion

		/// <summary>
		/// These getters report the live check box state, so they only reflect saved choices after
		/// OK or Cancel has run.
		/// </summary>
		public bool AutoTranslate { get { return chkAutoTranslate.Checked; } }
		public bool CopyNewStrings { get { return chkCopyNewStrings.Checked; } }
		public bool AutoOpen { get { return chkOpenLast.Checked; } }

		private void cmdLocaleFont_Click(object sender, System.EventArgs e)
		{
			if (lstLocales.SelectedItems.Count == 0) return;
			ListViewItem item = lstLocales.SelectedItems[0];
			ListViewItem.ListViewSubItem sub = item.SubItems[1];

			// An empty font name skips this step, so the dialog keeps whatever font it showed
			// last.
			if (sub.Text.Length > 0) {
				Font oldFont = dlgFont.Font;
				Font testFont = new Font(sub.Text, 9);
				dlgFont.Font = testFont;
				if (oldFont != Control.DefaultFont) oldFont.Dispose();
			}
			if (dlgFont.ShowDialog() == DialogResult.OK) {
				sub.Text = dlgFont.Font.Name;
			} else {
				// Cancelling the font dialog leaves the row with an empty font name.
				sub.Text = "";
			}
		}

		/// <summary>
		/// Offers a fixed set of nine languages through the main form's prompt and appends the
		/// chosen name as a new row.
		/// </summary>
		private void cmdLocaleAdd_Click(object sender, System.EventArgs e)
		{
			List<LocaleInfo> listLocales = new List<LocaleInfo>();
			LocaleInfo info = new LocaleInfo();
			info.Name = "Chinese"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "French"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "German"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Italian"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Japanese"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Korean"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Portuguese"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Russian"; listLocales.Add(info);
			info = new LocaleInfo();
			info.Name = "Spanish"; listLocales.Add(info);
			

			string locale = objMain.PromptForLocale("Add Locale", "OK", listLocales);
			// An empty string from the prompt means no locale was chosen.
			if (locale.Length == 0) return;

			ListViewItem item = lstLocales.Items.Add(locale);
			// The empty font subitem keeps index 1 present for the font and OK handlers.
			item.SubItems.Add("");
			
		}

		private void cmdLocaleDelete_Click(object sender, System.EventArgs e)
		{
			if (lstLocales.SelectedItems.Count == 0) return;
			lstLocales.SelectedItems[0].Remove();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region designer methods
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.chkAutoTranslate = new System.Windows.Forms.CheckBox();
			this.chkCopyNewStrings = new System.Windows.Forms.CheckBox();
			this.dlgFont = new System.Windows.Forms.FontDialog();
			this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
			this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
			this.lstLocales = new System.Windows.Forms.ListView();
			this.colLocale = new System.Windows.Forms.ColumnHeader();
			this.colFont = new System.Windows.Forms.ColumnHeader();
			this.toolbarLocale = new System.Windows.Forms.ToolStrip();
			this.cmdLocaleAdd = new System.Windows.Forms.ToolStripButton();
			this.cmdLocaleDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cmdLocaleFont = new System.Windows.Forms.ToolStripButton();
			this.chkOpenLast = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.toolbarLocale.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdOK.Location = new System.Drawing.Point(12, 297);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(387, 297);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// chkAutoTranslate
			// 
			this.chkAutoTranslate.AutoSize = true;
			this.chkAutoTranslate.Location = new System.Drawing.Point(10, 30);
			this.chkAutoTranslate.Name = "chkAutoTranslate";
			this.chkAutoTranslate.Size = new System.Drawing.Size(187, 17);
			this.chkAutoTranslate.TabIndex = 2;
			this.chkAutoTranslate.Text = "Automatically translate new strings";
			this.chkAutoTranslate.UseVisualStyleBackColor = true;
			// 
			// chkCopyNewStrings
			// 
			this.chkCopyNewStrings.AutoSize = true;
			this.chkCopyNewStrings.Checked = true;
			this.chkCopyNewStrings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCopyNewStrings.Location = new System.Drawing.Point(10, 53);
			this.chkCopyNewStrings.Name = "chkCopyNewStrings";
			this.chkCopyNewStrings.Size = new System.Drawing.Size(164, 17);
			this.chkCopyNewStrings.TabIndex = 3;
			this.chkCopyNewStrings.Text = "Copy new strings to clipboard";
			this.chkCopyNewStrings.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BarHeight = 29;
			this.groupBox1.Caption = "Application Settings";
			this.groupBox1.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Collapsed = false;
			this.groupBox1.Controls.Add(this.chkAutoTranslate);
			this.groupBox1.Controls.Add(this.chkOpenLast);
			this.groupBox1.Controls.Add(this.chkCopyNewStrings);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.All;
			this.groupBox1.Glyph = null;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(474, 101);
			this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Aperature;
			this.groupBox1.TabIndex = 9;
			// 
			// groupBox2
			// 
			this.groupBox2.BarHeight = 29;
			this.groupBox2.Caption = "Locale Settings";
			this.groupBox2.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Collapsed = false;
			this.groupBox2.Controls.Add(this.lstLocales);
			this.groupBox2.Controls.Add(this.toolbarLocale);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.All;
			this.groupBox2.Glyph = null;
			this.groupBox2.Location = new System.Drawing.Point(0, 101);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(1, 20, 1, 1);
			this.groupBox2.Size = new System.Drawing.Size(474, 181);
			this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Aperature;
			this.groupBox2.TabIndex = 10;
			// 
			// lstLocales
			// 
			this.lstLocales.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lstLocales.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLocale,
            this.colFont});
			this.lstLocales.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstLocales.FullRowSelect = true;
			this.lstLocales.GridLines = true;
			this.lstLocales.HideSelection = false;
			this.lstLocales.Location = new System.Drawing.Point(1, 45);
			this.lstLocales.Name = "lstLocales";
			this.lstLocales.Size = new System.Drawing.Size(472, 135);
			this.lstLocales.TabIndex = 7;
			this.lstLocales.UseCompatibleStateImageBehavior = false;
			this.lstLocales.View = System.Windows.Forms.View.Details;
			// 
			// colLocale
			// 
			this.colLocale.Text = "Locale";
			this.colLocale.Width = 115;
			// 
			// colFont
			// 
			this.colFont.Text = "Font";
			this.colFont.Width = 106;
			// 
			// toolbarLocale
			// 
			this.toolbarLocale.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarLocale.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdLocaleAdd,
            this.cmdLocaleDelete,
            this.toolStripSeparator1,
            this.cmdLocaleFont});
			this.toolbarLocale.Location = new System.Drawing.Point(1, 20);
			this.toolbarLocale.Name = "toolbarLocale";
			this.toolbarLocale.Size = new System.Drawing.Size(472, 25);
			this.toolbarLocale.TabIndex = 6;
			this.toolbarLocale.Text = "toolStrip1";
			// 
			// cmdLocaleAdd
			// 
			this.cmdLocaleAdd.Image = ((System.Drawing.Image)(resources.GetObject("cmdLocaleAdd.Image")));
			this.cmdLocaleAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdLocaleAdd.Name = "cmdLocaleAdd";
			this.cmdLocaleAdd.Size = new System.Drawing.Size(49, 22);
			this.cmdLocaleAdd.Text = "Add";
			this.cmdLocaleAdd.Click += new System.EventHandler(this.cmdLocaleAdd_Click);
			// 
			// cmdLocaleDelete
			// 
			this.cmdLocaleDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmdLocaleDelete.Image")));
			this.cmdLocaleDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdLocaleDelete.Name = "cmdLocaleDelete";
			this.cmdLocaleDelete.Size = new System.Drawing.Size(60, 22);
			this.cmdLocaleDelete.Text = "Delete";
			this.cmdLocaleDelete.Click += new System.EventHandler(this.cmdLocaleDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// cmdLocaleFont
			// 
			this.cmdLocaleFont.Image = ((System.Drawing.Image)(resources.GetObject("cmdLocaleFont.Image")));
			this.cmdLocaleFont.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdLocaleFont.Name = "cmdLocaleFont";
			this.cmdLocaleFont.Size = new System.Drawing.Size(51, 22);
			this.cmdLocaleFont.Text = "Font";
			this.cmdLocaleFont.Click += new System.EventHandler(this.cmdLocaleFont_Click);
			// 
			// chkOpenLast
			// 
			this.chkOpenLast.AutoSize = true;
			this.chkOpenLast.Checked = true;
			this.chkOpenLast.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOpenLast.Location = new System.Drawing.Point(10, 76);
			this.chkOpenLast.Name = "chkOpenLast";
			this.chkOpenLast.Size = new System.Drawing.Size(194, 17);
			this.chkOpenLast.TabIndex = 3;
			this.chkOpenLast.Text = "Automatially open last file on startup";
			this.chkOpenLast.UseVisualStyleBackColor = true;
			// 
			// frmOptions
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(474, 332);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.frmOptions_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.toolbarLocale.ResumeLayout(false);
			this.toolbarLocale.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
