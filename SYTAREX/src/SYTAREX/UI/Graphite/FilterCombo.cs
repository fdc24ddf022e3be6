/*
 * A one-line-high drop-down selector that paints itself from a sprite image and lists its choices
 * in a context menu. A mouse press raises BeforeDropDown, rebuilds the menu from ListItems, checks
 * the entry equal to Text and opens it over the control. Picking an entry sets Text and raises
 * Changed. The pressed flag, set on mouse down and cleared on mouse up, picks the sprite row
 * OnPaint draws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
    [DefaultEvent("Changed")]
    class FilterCombo : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Read afresh on every mouse down; duplicate strings each become a menu item.
        /// </summary>
        public List<string> ListItems = new List<string>();
        private bool _blnMouseDown = false;
        public FilterCombo()
        {
            InitializeComponent();
            // With UserPaint and AllPaintingInWmPaint, all drawing is done in OnPaint, and
            // ResizeRedraw repaints the stretched middle when the width changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        

        public delegate void ValueChangedEventHandler(FilterCombo sender, string OldText, string NewText);

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Repaints so that Text set from code shows at once.
                this.Invalidate();
            }
        }

        public event EventHandler BeforeDropDown;

        public event ValueChangedEventHandler Changed;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics G = e.Graphics;

            int intIndex = 0;
            // The sprite holds rows 17 pixels tall: row 0 is the normal look and row 1 the pressed
            // look.
            if (_blnMouseDown) intIndex = 1;
            try
            {

                Bitmap PFD = SYTAREX.UI.Properties.Resources.FilterCombo;

                // Stretches one source column across the middle; at Width 200 it fills x 7 to 187,
                // between the 7-pixel left cap and the 12-pixel right cap drawn at x 188.
                G.DrawImage(PFD, new Rectangle(7, 0, this.Width - 7 - 12, 17), new Rectangle(6, intIndex * 17, 1, 17), System.Drawing.GraphicsUnit.Pixel);
                G.DrawImage(PFD, new Rectangle(0, 0, 7, 17), new Rectangle(0, intIndex * 17, 7, 17), System.Drawing.GraphicsUnit.Pixel);
                G.DrawImage(PFD, new Rectangle(this.Width - 12, 0, 12, 17), new Rectangle(8, intIndex * 17, 12, 17), System.Drawing.GraphicsUnit.Pixel);
                G.DrawString(Text, this.Font, Brushes.Black, 5, 1);
            }
            catch
            {
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _blnMouseDown = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Raised before the menu is rebuilt, so a handler can still change ListItems.
            if (BeforeDropDown != null)
                BeforeDropDown(this, null);
            _blnMouseDown = true;
            this.Invalidate();
            menuPopup.Padding = new Padding(2); 
            // Clearing also removes the designer's placeholder item.
            menuPopup.Items.Clear();
            foreach (string v in ListItems)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)menuPopup.Items.Add(v);
                item.Click += new EventHandler(menuPopupItem_Click);
                if (v == this.Text)
                    item.Checked = true;
            }
            int intIndex = -1;
            if (Text.Length > 0)
                for (int i = 0; i < ListItems.Count; i++)
                {
                    if (ListItems[i] == Text)
                    {
                        intIndex = i;
                        break;
                    }
                }
            Point p = this.Parent.PointToScreen(new Point(this.Left, this.Top - 3));
            if (intIndex > -1)
                p.Y -= menuPopup.Items[0].Height * intIndex;
            menuPopup.Show(p);
            // Hack to fix the GDI+ artifacts on the ContextMenuStrip.
            Point cp = Cursor.Position;
            Cursor.Position = new System.Drawing.Point(cp.X + 1, Cursor.Position.Y);
        }

        private void menuPopupItem_Click(object sender, EventArgs e)
        {
            // Captured before the assignment changes Text; Changed fires even when the same entry
            // is chosen again.
            string OldText = this.Text;
            Text = (sender as ToolStripMenuItem).Text;
            this.Invalidate();
            if (Changed != null)
                Changed(this, OldText, Text);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuPopup;
        private ToolStripMenuItem toolStripMenuItem1;

        protected override void Dispose(bool disposing)
        {
            // menuPopup is created with components as its container, so disposing components
            // disposes the popup too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuPopup
            // 
            this.menuPopup.BackColor = System.Drawing.Color.White;
            this.menuPopup.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuPopup.Name = "menuPopup";
            this.menuPopup.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuPopup.ShowCheckMargin = true;
            this.menuPopup.ShowImageMargin = false;
            this.menuPopup.ShowItemToolTips = false;
            this.menuPopup.Size = new System.Drawing.Size(192, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            // 
            // FilterCombo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(20000, 17);
            this.Name = "FilterCombo";
            this.Size = new System.Drawing.Size(200, 17);
            this.menuPopup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
