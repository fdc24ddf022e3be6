using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZALLELIO
{
    /// <summary>
    /// Lets the user pick which inspection columns Export writes; every column starts checked. GUID is
    /// not listed because the exporters never write it.
    /// </summary>
    public class frmExportColumns : Form
    {
        private CheckedListBox lstColumns;
        private Button cmdOK;
        private Button cmdCancel;

        public frmExportColumns()
        {
            InitializeComponent();
            foreach (DataColumn col in Model.DataInspection.Columns)
                if (col.ColumnName != "GUID")
                    lstColumns.Items.Add(col.ColumnName, true);
        }

        public List<string> GetSelectedColumns()
        {
            return lstColumns.CheckedItems.Cast<string>().ToList();
        }

        private void InitializeComponent()
        {
            this.lstColumns = new CheckedListBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // lstColumns
            // 
            this.lstColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstColumns.CheckOnClick = true;
            this.lstColumns.Location = new Point(12, 12);
            this.lstColumns.Name = "lstColumns";
            this.lstColumns.Size = new Size(260, 274);
            this.lstColumns.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(116, 296);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(197, 296);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmExportColumns
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(284, 331);
            this.Controls.Add(this.lstColumns);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Font = new Font("Tahoma", 8.25F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportColumns";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export Columns";
            this.ResumeLayout(false);
        }
    }
}
