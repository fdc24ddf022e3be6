/*
 * A small button that shows the chosen symbol character in its font and opens the symbol picker in
 * a popup below itself when clicked. The picker is created once in the constructor and owns the
 * selection; SelectedChar, SelectedFont and FontNames all pass straight through to it. When the
 * picker raises Changed, this control re-raises it with itself as sender, closes the popup and
 * repaints. Closing the popup any other way also repaints. Painting stretches a nine-part frame
 * from a shared bitmap and draws the character centred over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.Style
{
    [System.Drawing.ToolboxBitmap(@"P:\SYTAREX\Library\UI\Style\Resources\Toolbar\ToolBoxSymbol.png")]
    public class StyleSymbolCombo : UserControl
    {
        /// <summary>
        /// Height of one state band in MetalColorSquarePicker: the normal frame is at the top of
        /// the bitmap and the hover frame one band lower.
        /// </summary>
        private const int BUTTON_HEIGHT = 15;
        private const int BUTTON_LEFT = 3;
        private const int BUTTON_RIGHT = 9;
        private const int BUTTON_WIDTH = 14;
        private sytarexSymbolPicker ctlSymbolPicker;
        /// <summary>
        /// Set on MouseEnter and cleared on MouseLeave; chooses which band of the frame bitmap is
        /// painted.
        /// </summary>
        private bool mblnMouseOver;
        private SYTAREX.UI.Popups.Popup mobjPopup;
        private System.ComponentModel.IContainer components;
        public StyleSymbolCombo()
        {
            InitializeComponent();

            ctlSymbolPicker = new sytarexSymbolPicker();
            mobjPopup = new SYTAREX.UI.Popups.Popup(ctlSymbolPicker);
            // However the popup closes, including a click elsewhere, the button is repainted.
            mobjPopup.Closed += popup_Closed;
            // Both a symbol click and a font change in the picker arrive here.
            ctlSymbolPicker.Changed += SymbolChanged;
        }

        public event EventHandler Changed;

        private void SymbolChanged(object sender, EventArgs e)
        {
            // Forwards the picker's event args, but the sender becomes this control.
            if (Changed != null) { Changed(this, e); }
            mobjPopup.Close();
            this.Invalidate();
        }

        private void popup_Closed(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        private void sytarexSymbolCombo_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            int intState = 0;
            // intState 1 shifts every source rectangle down by BUTTON_HEIGHT; for example, the
            // top-left corner is then read from y 15 instead of y 0.
            if (mblnMouseOver == true) { intState = 1; }

            // Any exception while painting, such as a font that cannot be created, is swallowed
            // and leaves whatever was drawn so far.
            try
            {

                Bitmap bmpIcons = SYTAREX.UI.Properties.Resources.MetalColorSquarePicker;
                // Centre and edge pieces are stretched to fill what the 4-pixel corners leave, so
                // a 40 by 24 control gets a 32 by 16 centre.
                int intWidth = this.Width - 4 - 4;
                int intHeight = this.Height - 4 - 4;

                g.DrawImage(bmpIcons, new Rectangle(4, 4, intWidth, intHeight), new Rectangle(2, BUTTON_HEIGHT * intState + 4, 1, 7), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(0, 4, 4, intHeight), new Rectangle(0, BUTTON_HEIGHT * intState + 4, 4, 7), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(this.Width - 4, 4, 4, intHeight), new Rectangle(11, BUTTON_HEIGHT * intState + 4, 4, 7), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(4, 0, intWidth, 4), new Rectangle(3, BUTTON_HEIGHT * intState, 1, 4), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(4, this.Height - 4, intWidth, 4), new Rectangle(3, BUTTON_HEIGHT * intState + BUTTON_HEIGHT - 4, 1, 4), GraphicsUnit.Pixel);
                // The four corners are copied at their 4 by 4 size, from columns 0 and 11 of the
                // current band.
                g.DrawImage(bmpIcons, new Rectangle(0, 0, 4, 4), new Rectangle(0, BUTTON_HEIGHT * intState, 4, 4), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(this.Width - 4, 0, 4, 4), new Rectangle(11, BUTTON_HEIGHT * intState, 4, 4), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(0, this.Height - 4, 4, 4), new Rectangle(0, BUTTON_HEIGHT * intState + BUTTON_HEIGHT - 4, 4, 4), GraphicsUnit.Pixel);
                g.DrawImage(bmpIcons, new Rectangle(this.Width - 4, this.Height - 4, 4, 4), new Rectangle(11, BUTTON_HEIGHT * intState + BUTTON_HEIGHT - 4, 4, 4), GraphicsUnit.Pixel);
                bmpIcons.Dispose();
                using (Bitmap bmpArrow = SYTAREX.UI.Properties.Resources.PickerArrow)
                {
                    g.DrawImage(bmpArrow, this.Width - bmpArrow.Width - 2, this.Height - bmpArrow.Height - 2);
                }
                // The character is drawn at half the control's height in the picker's selected
                // font, and centred by measuring the string first.
                using (Font fntChar = new Font(ctlSymbolPicker.SelectedFont, this.Height * 0.5f))
                {
                    System.Drawing.SizeF stsString = g.MeasureString(ctlSymbolPicker.SelectedChar.ToString(), fntChar);
                    g.DrawString(ctlSymbolPicker.SelectedChar.ToString(), fntChar, Brushes.Black, this.Width / 2 - stsString.Width / 2, this.Height / 2 - stsString.Height / 2);
                }
            }
            catch
            {
            }
        }

        private void sytarexSymbolCombo_MouseEnter(object sender, EventArgs e)
        {
            mblnMouseOver = true;
            this.Invalidate();
        }
        private void sytarexSymbolCombo_MouseLeave(object sender, EventArgs e)
        {
            mblnMouseOver = false;
            this.Invalidate();
        }
        private void sytarexSymbolCombo_Click(object sender, EventArgs e)
        {
            // Shows the same picker instance every time, so its scroll position and selection
            // carry over between openings.
            mobjPopup.ShowBelow(this);
        }

        public string[] FontNames
        {
            get { return ctlSymbolPicker.FontNames; }
            // Replacing the list refills the picker's font combo, which selects the first font and
            // so raises this control's Changed through SymbolChanged.
            set { ctlSymbolPicker.FontNames = value; this.Invalidate(); }
        }

        /// <summary>
        /// What symbol the control will show as default and what will be returned at the end of the day.
        /// </summary>
        public char SelectedChar
        {
            get { return ctlSymbolPicker.SelectedChar; }
            set { ctlSymbolPicker.SelectedChar = value; this.Invalidate(); }
        }

        public string SelectedFont
        {
            get { return ctlSymbolPicker.SelectedFont; }
            set { ctlSymbolPicker.SelectedFont = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                mobjPopup.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // sytarexSymbolCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "sytarexSymbolCombo";
            this.Click += this.sytarexSymbolCombo_Click;
            this.MouseEnter += this.sytarexSymbolCombo_MouseEnter;
            this.Paint += this.sytarexSymbolCombo_Paint;
            this.MouseLeave += this.sytarexSymbolCombo_MouseLeave;
            this.ResumeLayout(false);
        }
    }
}
