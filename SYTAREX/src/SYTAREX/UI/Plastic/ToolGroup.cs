/*
 * Draws a container panel with a gradient background, an optional caption strip along its bottom
 * edge and a small options button at the caption's right end, in one of three looks chosen by
 * Style. The mouse handlers keep the options button's look in _intOptionButtonState, and OnPaint
 * uses that value to pick a row of the button image. A left-button release over the button raises
 * OptionsClicked. Double-clicking the caption opens an inline text box; pressing Enter there
 * commits the new caption and raises CaptionChanged. ShowToolGroupPopup hosts the control itself
 * in a Popup, and PopupClosing restores the parent and location saved before it opened.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// ParentControlDesigner lets other controls be dropped into the group at design time, matching
    /// the ContainerControl style set in the constructor.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class ToolGroup : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Caption strip height in pixels, measured up from the bottom edge; the 14 pixel high
        /// options button fits inside it.
        /// </summary>
        private const int HEIGHT_CAPTION = 16;

        // - PROPERTIES -
        private Color _FillGradientStart = Color.White;
        /// <summary>
        /// Both fill gradient colors are read only by the Custom style; Office2007 and Office2010
        /// use fixed colors in OnPaint.
        /// </summary>
        private Color _FillGradientEnd = Color.FromArgb(234, 237, 241);
        /// <summary>
        /// Stroked along the rounded outline in Office2007 and Custom only; Office2010 draws
        /// fixed-color edge lines instead.
        /// </summary>
        private Color _ColorBorder = Color.DarkGray;
        /// <summary>
        /// Backing store for the overridden Text property; OnPaint and the rename box read it, and
        /// base Control.Text is never assigned.
        /// </summary>
        protected string _strText = "ToolGroup";
        private ContentAlignment _TextAlignment = ContentAlignment.MiddleCenter;
        private bool _blnShowCaption = true;
        private bool _blnShowOptionButton = true;
        private bool _blnAllowRename = true;
        public enum ToolGroupStyles{
            Office2007,
            Office2010,
            Custom
        }
        private ToolGroupStyles _Style = ToolGroupStyles.Office2007;
        
        // - EVENTS -
        public event EventHandler OptionsClicked;
        public event EventHandler CaptionChanged;
        /// <summary>
        /// Hides the UserControl Load event; it is raised from the constructor, before any
        /// handler can be attached, and again when the control loads.
        /// </summary>
        public new event EventHandler Load;
        /// <summary>
        /// When set, OnPaint first draws a white copy of the caption one pixel right and down; the
        /// setter does not repaint, so a change shows at the next paint.
        /// </summary>
        private bool _blnTextShadow;

        //Other
        private TextBox _txtEditBox;
        /// <summary>
        /// Client position of the last mouse press; OnDoubleClick tests it because its EventArgs
        /// carries no position.
        /// </summary>
        private Point _ptMouseDown = Point.Empty;
        /// <summary>
        /// 0 normal, 1 hover (or a non-left button held), 2 left button pressed; OnPaint multiplies
        /// it by 14 to choose the source row of the button image.
        /// </summary>
        private int _intOptionButtonState;
        /// <summary>
        /// _Parent and _Location hold where the control sat before ShowToolGroupPopup, and
        /// PopupClosing puts it back there.
        /// </summary>
        private Control _Parent = null;
        private Popup popup;
        private Point _Location;

        public ToolGroup()
        {
            // ResizeRedraw repaints everything on resize because the caption and button are
            // positioned from the bottom and right edges; the double-buffer styles avoid flicker
            // from the layered fills.
            SetStyle(ControlStyles.ContainerControl |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);
            
            InitializeComponent();

            if (Load != null) Load(this, null);
        }

        /// <summary>
        /// Bold 8 point Tahoma is the font DrawString uses for the caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.Font = new Font("Tahoma", 8, FontStyle.Bold);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Load != null) Load(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //Set high quality printing
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Fill background
            System.Drawing.Drawing2D.GraphicsPath path = null;
            // Office2010 fills a plain rectangle and leaves path null; its outline branch below
            // never touches path.
            if (_Style == ToolGroupStyles.Office2010)
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, Color.White, Color.FromArgb(229, 233, 238), 90))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }
            else if (_Style == ToolGroupStyles.Office2007)
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brushFrame = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, Color.FromArgb(240, 243, 247), Color.FromArgb(237, 243, 244), 90))
                {
                    // Width and height are reduced by one so the border pen stroked along the path
                    // stays inside the client area; 3 is passed as the corner size.
                    path = GraphicsHelper.GetRoundedRect(new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1), 3);
                    e.Graphics.FillPath(brushFrame, path);
                }
            }
            else {
                using (System.Drawing.Drawing2D.LinearGradientBrush brushFrame = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, _FillGradientStart, _FillGradientEnd, 90))
                {
                    path = GraphicsHelper.GetRoundedRect(new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1), 3);
                    e.Graphics.FillPath(brushFrame, path);
                }
            }

            // Draw Caption
            if (_blnShowCaption)
            {
                RectangleF rect = CaptionRectangle();

                // In Office2010 the caption has no strip of its own and the text sits directly on
                // the background gradient.
                if (_Style != ToolGroupStyles.Office2010)
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush brushTitle = new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.FromArgb(222, 226, 238), Color.FromArgb(179, 185, 199), 90))
                    {
                        e.Graphics.FillRectangle(brushTitle, rect);
                    }
                }

                // The StringFormat turns TextAlign into horizontal and vertical alignment inside
                // the caption rectangle.
                using (StringFormat stringFormat = GraphicsHelper.FormatFromContentAlignment(_TextAlignment))
                {
                    if (_blnTextShadow)
                    {
                        RectangleF shadow = new RectangleF(rect.X + 1, rect.Y + 1, rect.Width, rect.Height);
                        e.Graphics.DrawString(_strText, this.Font, Brushes.White, shadow, stringFormat);
                    }

                    using (SolidBrush brushText = new SolidBrush(Color.FromArgb(64, 64, 64)))
                    {
                        e.Graphics.DrawString(_strText, this.Font, brushText, rect, stringFormat);
                    }
                }

                // Draw Button
                if (_blnShowOptionButton)
                {
                    Rectangle rectButton = RectOptionButton();
                    // Takes a 15 by 14 slice of the sprite whose top is state times 14, so state 2
                    // (pressed) reads rows 28 to 41.
                    e.Graphics.DrawImage(Resources.ToolGroupMoreButton, rectButton, 0, _intOptionButtonState * 14, 15, 14, GraphicsUnit.Pixel);
                }
            }

            // Office2010 outline: a white left edge, a lighter top line, a darker bottom line and
            // a right edge shaded between the two.
            if (_Style == ToolGroupStyles.Office2010)
            {
                // Outline
                e.Graphics.DrawLine(System.Drawing.Pens.White, 0, 0, 0, this.Height);
                using (Pen penTop = new Pen(Color.FromArgb(182, 186, 191)))
                {
                    e.Graphics.DrawLine(penTop, 0, 0, this.Width, 0);
                }
                using (Pen penBottom = new Pen(Color.FromArgb(139, 144, 151)))
                {
                    e.Graphics.DrawLine(penBottom, 0, this.Height - 1, this.Width, this.Height - 1);
                }
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, Color.FromArgb(182, 186, 191), Color.FromArgb(139, 144, 151), 90))
                {
                    using (Pen penRight = new Pen(brush))
                    {
                        e.Graphics.DrawLine(penRight, this.Width - 1, 0, this.Width - 1, this.Height);
                    }
                }
            }
            else
            {
                using (Pen penBorder = new Pen(_ColorBorder))
                {
                    e.Graphics.DrawPath(penBorder, path);
                }
                // path is non-null here because both non-Office2010 branches above created it.
                path.Dispose();
            }
        }

        // - CAPTION FUNCTIONS -
        private RectangleF CaptionRectangle()
        {
            // With Height 60 and Width 200 this gives (0, 43, 199, 16): a 16 pixel strip ending
            // one pixel above the bottom edge.
            return new Rectangle(0, this.Height - HEIGHT_CAPTION - 1, this.Width - 1, HEIGHT_CAPTION);
        }

        // - BUTTON FUNCTIONS -
        private Rectangle RectOptionButton()
        {
            // With Width 200 and Height 60 the button sits at (184, 45, 15, 14), inside the
            // bottom-right end of the caption strip.
            return new Rectangle(this.Width - 16, this.Height - 15, 15, 14);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Outside the button the state falls back to 0, so moving off it clears hover and
            // pressed looks.
            int NewOptionButtonState = 0;

            // Identify option button state
            if (RectOptionButton().Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left)
                {
                    NewOptionButtonState = 2;
                }
                else
                {
                    NewOptionButtonState = 1;
                }
            }

            // Update State
            UpdateOptionButtonState(NewOptionButtonState);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Losing focus clears any hover or pressed look left on the button.
            UpdateOptionButtonState(0);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Resets the hover or pressed look when the mouse leaves the group.
            UpdateOptionButtonState(0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Uses the same state choice as OnMouseMove so the pressed look shows on the press
            // itself, and stores the position that OnDoubleClick tests.
            int NewOptionButtonState = 0;

            // Identify option button state
            if (RectOptionButton().Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left)
                {
                    NewOptionButtonState = 2;
                }
                else
                {
                    NewOptionButtonState = 1;
                }
            }

            _ptMouseDown = e.Location;
            
            // Update State
            UpdateOptionButtonState(NewOptionButtonState);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // OptionsClicked fires only when the button is drawn, the left button is released
            // inside it and a handler is attached; other releases only reset the look.
            if (_blnShowCaption && _blnShowOptionButton &&
                RectOptionButton().Contains(e.Location) && 
                e.Button == MouseButtons.Left && 
                OptionsClicked != null)
            {
                OptionsClicked(this, null);
            }

            // After any release the button returns to normal until the next mouse move sets hover
            // again.
            UpdateOptionButtonState(0);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (_blnAllowRename)
            {
                // Only a double click whose press landed in the caption strip starts renaming;
                // double clicks elsewhere in the group are ignored.
                if (CaptionRectangle().Contains(_ptMouseDown))
                {
                    StartRename();
                }
            }
        }

        private void UpdateOptionButtonState(int NewOptionButtonState)
        {
            // Repaints only when the state actually changes, so ordinary mouse movement does not
            // invalidate on every event.
            if (NewOptionButtonState != _intOptionButtonState)
            {
                _intOptionButtonState = NewOptionButtonState;
                this.Invalidate();
            }
        }

        // - PUBLIC PROPERTIES -
        [
            Browsable(true),
            Bindable(true),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            EditorBrowsable(EditorBrowsableState.Always)
        ]
        public override string Text
        {
            get { return _strText; }
            set 
            {
                // The setter stores the value and repaints; it raises no event, unlike a rename
                // committed from the edit box.
                _strText = value;
                this.Invalidate();
            }
        }

        public bool ShowCaption
        {
            get { return _blnShowCaption; }
            set {
                // Hiding the caption also hides the options button, because OnPaint draws the
                // button only inside the caption branch and OnMouseUp requires both flags.
                _blnShowCaption = value;
                this.Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _ColorBorder; }
            set {
                _ColorBorder = value;
                this.Invalidate();
            }
        }

        public Color FillGradientEnd
        {
            get { return _FillGradientEnd; }
            set {
                _FillGradientEnd = value;
                this.Invalidate();
            }
        }

        public Color FillGradientStart
        {
            get { return _FillGradientStart; }
            set {
                _FillGradientStart = value;
                this.Invalidate();
            }
        }

        public bool ShowOptionButton
        {
            get { return _blnShowOptionButton; }
            set {
                _blnShowOptionButton = value;
                this.Invalidate();
            }
        }

        public ToolGroupStyles Style
        {
            get { return _Style; }
            set
            {
                _Style = value;
                this.Invalidate();
            }
        }

        public bool AllowRename
        {
            get { return _blnAllowRename; }
            set
            {
                // Checked only by OnDoubleClick; a direct call to StartRename opens the edit box
                // regardless, and the setter needs no repaint.
                _blnAllowRename = value;
            }
        }

        public ContentAlignment TextAlign {
            get { return _TextAlignment; }
            set {
                _TextAlignment = value;
                this.Invalidate();
            }
        }

        public bool TextShadow
        {
            get { return _blnTextShadow; }
            set
            {
                _blnTextShadow = value;
            }
        }

        public void StartRename()
        {
            // The edit box is created once, wired to its handlers, added as a child and then
            // reused for every later rename.
            if (_txtEditBox == null)
            {
                _txtEditBox = new TextBox();
                _txtEditBox.BackColor = Color.Gainsboro;
                _txtEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
                _txtEditBox.Size = new Size(10, 13);
                _txtEditBox.TextAlign = HorizontalAlignment.Center;
                _txtEditBox.Visible = false;
                _txtEditBox.KeyDown += new KeyEventHandler(txtEditBox_KeyDown);
                _txtEditBox.Leave += new System.EventHandler(txtEditBox_Leave);
                
                Controls.Add(_txtEditBox);
            }

            RectangleF rectCaption = CaptionRectangle();
            // Caption (0, 43, 199, 16) becomes (1, 44, 197, 14) after Inflate(-1, -1), so the box
            // sits just inside the strip.
            Rectangle rectTemp = new Rectangle((int)rectCaption.X, (int)rectCaption.Y, (int)rectCaption.Width, (int)rectCaption.Height);
            rectTemp.Inflate(-1, -1);

            _txtEditBox.Location = rectTemp.Location;
            _txtEditBox.Size = rectTemp.Size;
            _txtEditBox.Text = _strText;
            _txtEditBox.Visible = true;
            // Selecting all text and taking focus lets typing replace the old caption at once;
            // focus must land in the box for its Leave handler to fire later.
            _txtEditBox.SelectAll();
            _txtEditBox.Focus();
        }

        private void txtEditBox_Leave(object sender, EventArgs e)
        {
            // Clicking or tabbing away hides the box without copying its text, so the edit is
            // discarded.
            _txtEditBox.Visible = false;
        }

        private void txtEditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter writes straight to _strText and raises CaptionChanged with null arguments;
                // the Text setter is not used.
                _strText = _txtEditBox.Text;

                if (CaptionChanged != null) CaptionChanged(this, null);

                _txtEditBox.Visible = false;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape hides the box and keeps the old caption.
                _txtEditBox.Visible = false;
            }
        }

        public void ShowToolGroupPopup()
        {
            // The location is saved only while the popup is closed, so a call while it is open
            // keeps the position from before it opened.
            if(popup==null|| !popup.Visible){
                 _Location = this.Location;
            }
            
            // Converts the control's location from parent coordinates to screen coordinates, which
            // is where the popup is shown.
            Point p = this.Parent.PointToScreen(this.Location);


            if (popup == null)
            {
                // For popups
                popup = new Popup(this);
                // The popup is built once and reused; its Closing handler restores the control's
                // parent and location.
                popup.Closing += new ToolStripDropDownClosingEventHandler(PopupClosing);
            }
            else
            {
                popup.Content = this;
            }

            // Calling again while the popup is open shows nothing new and leaves the saved parent
            // unchanged.
            if(!popup.Visible){
                _Parent = this.Parent;
                popup.Show(p);
            }
            
        }

        private void PopupClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Restores the control under the parent and at the location recorded before the popup
            // opened.
            this.Parent = _Parent;
            this.Location = _Location;
        }
    }
}
