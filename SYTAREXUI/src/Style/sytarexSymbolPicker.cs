/*
 * A grid of character cells for picking one symbol from a symbol font, with a font selector on top
 * and a vertical scrollbar on the right. The column count comes from the width left of the
 * scrollbar, and the scroll range from how many rows 222 characters need. Painting and hit testing
 * walk the same grid, so a cell's character is CHAR_START plus (scroll value plus row) times the
 * column count plus column. Hover and selection are kept as character codes and shown as cell
 * colours. Choosing a cell or a font raises Changed, which the symbol combo uses to close its
 * popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX;
namespace SYTAREX.UI.Style
{
    internal class sytarexSymbolPicker : UserControl
    {
        private char charSelected;
        private int intCols;
        private int intRows;
        private int intVisibleRows;
        /// <summary>
        /// Cells are BOX_SIZE square and placed every BOX_SPACE pixels, leaving a 2-pixel gap
        /// between them; the grid is offset BOX_PAD from the top-left.
        /// </summary>
        private const int BOX_PAD = 2;
        private const int BOX_SIZE = 30;
        private const int BOX_SPACE = 32;
        private const int CHAR_END = 255;
        private const int CHAR_QNTY = 222;
        private const int CHAR_START = 33;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cboFont;
        private System.Windows.Forms.VScrollBar Scroll;
        private System.Windows.Forms.PictureBox boxSymbols;
        /// <summary>
        /// Code of the character under the pointer, or -1 for none; PaintSymbols compares it with
        /// each cell's char.
        /// </summary>
        private int charMouseOver = -1;

        /// <summary>
        /// Default list, which the constructor puts in the combo until FontNames is assigned.
        /// </summary>
        private string[] _FontNames = new string[] { "Wingdings", "Wingdings 2", "Wingdings 3" };

        public sytarexSymbolPicker()
        {
            InitializeComponent();
            InitFontList();
            // Uses the designed scrollbar geometry for the first layout; Resize recomputes it
            // afterwards.
            UpdateScroll();
        }

        public string[] FontNames
        {
            get { return _FontNames; }
            // Refilling also selects the first font, which raises Changed through
            // cboFont_SelectedIndexChanged.
            set { _FontNames = value; InitFontList(); }
        }

        public char SelectedChar
        {
            get { return charSelected; }
            // Setting the selection from code repaints the grid without raising Changed.
            set { charSelected = value; boxSymbols.Refresh(); }
        }

        public string SelectedFont
        {
            get { return cboFont.Text; }
            set { cboFont.Text = value; boxSymbols.Refresh(); }
        }

        public event System.EventHandler Changed;

        private void InitFontList()
        {
            cboFont.Items.Clear();
            cboFont.Items.AddRange(_FontNames);
            if (cboFont.Items.Count > 0)
            {
                cboFont.SelectedIndex = 0;
            }
        }

        private void UpdateScroll()
        {
            // With the designed layout the scrollbar starts at x 343, giving 10 columns, 22 rows
            // for 222 characters and 8 visible rows of the 272-pixel height. Maximum therefore
            // becomes 22 and LargeChange 8.
            intCols = (int)Math.Floor((float)Scroll.Left / BOX_SPACE);
            intRows = (int)Math.Floor(222.0f / intCols);
            intVisibleRows = (int)Math.Floor((float)Scroll.Height / BOX_SPACE);
            Scroll.LargeChange = intVisibleRows;
            Scroll.Maximum = intRows;
            Scroll.SmallChange = 1;
            Scroll.Enabled = (Scroll.Maximum >= 1);
        }

        private void sytarexSymbolPicker_Resize(object sender, EventArgs e)
        {
            UpdateScroll();
            this.Refresh();
        }

        private System.Drawing.Rectangle ListRect()
        {
            return new Rectangle(0, Scroll.Top, Scroll.Left, Scroll.Height - 1);
        }

        private void PaintSymbols(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            StringFormat SF = new StringFormat();
            SF.Alignment = StringAlignment.Center;
            SF.LineAlignment = StringAlignment.Center;
            System.Drawing.Font font = new System.Drawing.Font(cboFont.Text, 18);
            int r, c;
            int lngChar;
            char chrChar;
            Rectangle rectBox = new Rectangle(0, 0, BOX_SIZE, BOX_SIZE);

            g.Clear(Color.White);
            // Each scroll step skips one full row of intCols codes; a scroll value of 2 with 10
            // columns starts the grid at code 53.
            lngChar = CHAR_START + Scroll.Value * intCols;
            for (r = 0; r <= intVisibleRows - 1; r++)
            {
                for (c = 0; c <= intCols - 1; c++)
                {
                    rectBox.X = BOX_PAD + c * BOX_SPACE;
                    rectBox.Y = BOX_PAD + r * BOX_SPACE;
                    chrChar = (char)lngChar;
                    lngChar += 1;
                    // The hover colour takes precedence over the selection colour when both fall
                    // on the same cell.
                    if (chrChar == charMouseOver)
                    {
                        g.FillRectangle(Brushes.LightCyan, rectBox);
                    }
                    else if (chrChar == charSelected)
                    {
                        g.FillRectangle(Brushes.LightBlue, rectBox);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.White, rectBox);
                    }
                    g.DrawRectangle(Pens.DarkGray, rectBox);
                    g.DrawString(chrChar.ToString(), font, Brushes.Black, rectBox, SF);
                    // Once the code passes CHAR_END, the rest of that row's columns are skipped.
                    if (lngChar > CHAR_END)
                    {
                        break;

                    }
                }
            }
            font.Dispose();
            SF.Dispose();
        }

        private void Scroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            this.Refresh();
        }

        private void cboFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Refresh();
            // A font change counts as a change, so the combo's popup closes even though the
            // character stays the same.
            if (Changed != null) { Changed(this, null); }
        }

        /// <summary>
        /// Returns the code of the cell under the point, or -1 over a gap or outside the visible
        /// cells. The formula mirrors PaintSymbols: scroll value 2, row 1 and column 3 with 10
        /// columns give 3*10+3+33 = 66.
        /// </summary>
        private int MouseAtPoint(Point Mouse)
        {
            int retVal = -1;
            Rectangle rectMouse = new Rectangle(Mouse.X, Mouse.Y, 1, 1);
            Rectangle rectBox = new Rectangle(0, 0, BOX_SIZE, BOX_SIZE);
            for (int r = 0; r <= intVisibleRows - 1; r++)
            {
                for (int c = 0; c <= intCols - 1; c++)
                {
                    rectBox.X = BOX_PAD + c * BOX_SPACE;
                    rectBox.Y = BOX_PAD + r * BOX_SPACE;
                    if (rectBox.IntersectsWith(rectMouse) && ((Scroll.Value + r) * intCols) + c + CHAR_START <= CHAR_END)
                    {
                        retVal = ((Scroll.Value + r) * intCols) + c + CHAR_START;
                    }
                }
            }
            return retVal;
        }

        private void boxSymbols_MouseMove(object sender, MouseEventArgs e)
        {
            int lngCharMouse = MouseAtPoint(new Point(e.X, e.Y));
            // Over a gap the last hovered cell stays highlighted; only leaving the grid clears it.
            if (lngCharMouse != -1)
            {
                charMouseOver = lngCharMouse;
                boxSymbols.Refresh();
            }
        }

        private void boxSymbols_MouseLeave(object sender, EventArgs e)
        {
            charMouseOver = -1;
            boxSymbols.Refresh();
        }

        private void boxSymbols_MouseDown(object sender, MouseEventArgs e)
        {
            int lngChar = MouseAtPoint(new Point(e.X, e.Y));
            if (lngChar != -1)
            {
                // Raises Changed even when the already selected cell is clicked again.
                charSelected = (char)lngChar;
                boxSymbols.Refresh();
                if (Changed != null) { Changed(this, null); }
            }
        }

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
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.Scroll = new System.Windows.Forms.VScrollBar();
            this.boxSymbols = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.boxSymbols)).BeginInit();
            this.SuspendLayout();
            // 
            // cboFont
            // 
            this.cboFont.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(0, 0);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(360, 21);
            this.cboFont.TabIndex = 0;
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.cboFont_SelectedIndexChanged);
            // 
            // Scroll
            // 
            this.Scroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.Scroll.LargeChange = 6;
            this.Scroll.Location = new System.Drawing.Point(343, 21);
            this.Scroll.Maximum = 6;
            this.Scroll.Name = "Scroll";
            this.Scroll.Size = new System.Drawing.Size(17, 272);
            this.Scroll.TabIndex = 1;
            this.Scroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Scroll_Scroll);
            // 
            // boxSymbols
            // 
            this.boxSymbols.BackColor = System.Drawing.Color.White;
            this.boxSymbols.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.boxSymbols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxSymbols.Location = new System.Drawing.Point(0, 21);
            this.boxSymbols.Name = "boxSymbols";
            this.boxSymbols.Size = new System.Drawing.Size(343, 272);
            this.boxSymbols.TabIndex = 2;
            this.boxSymbols.TabStop = false;
            this.boxSymbols.MouseLeave += new System.EventHandler(this.boxSymbols_MouseLeave);
            this.boxSymbols.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxSymbols_MouseDown);
            this.boxSymbols.MouseMove += new System.Windows.Forms.MouseEventHandler(this.boxSymbols_MouseMove);
            this.boxSymbols.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintSymbols);
            // 
            // sytarexSymbolPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.boxSymbols);
            this.Controls.Add(this.Scroll);
            this.Controls.Add(this.cboFont);
            this.Name = "sytarexSymbolPicker";
            this.Size = new System.Drawing.Size(360, 293);
            this.Resize += new System.EventHandler(this.sytarexSymbolPicker_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.boxSymbols)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
