/*
 * A WinForms control of fixed height that draws a caption on the left and a value inside a skinned
 * box further right. Clicking the box opens a context menu of choices under it. Menu items come
 * from AddMenuItem or MenuItems. Picking an item sets ValueTag and Value, repaints, and raises
 * Changed. The box's position is worked out from Width, SpinWidth, UnitWidth and ShowUnits, and
 * the same rectangle is used both to paint and to hit-test clicks. In Readout mode clicks are
 * ignored and a background image without a button is drawn.
 */
using SYTAREX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public class SpinCombo : UserControl
    {

        #region Constructors
        private IContainer components;
        private ContextMenuStrip menu = new ContextMenuStrip();
        public SpinCombo()
        {
            //Double buffer. Little intense, but prevents flicker
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);

            //Minimum size of this control is 100x15
            this.MinimumSize = new Size(100, SPIN_HEIGHT);
            // The maximum height equals the minimum, so the height is locked at SPIN_HEIGHT (15)
            // and only the width can change.
            this.MaximumSize = new Size(99100, SPIN_HEIGHT);

            this.Padding = new Padding(0, 0, 47, 0);

            menu.Name = "menu";
            menu.ShowImageMargin = false;
            menu.ShowItemToolTips = false;
        }
        protected override void Dispose(bool disposing)
        {
            // The menu is disposed only on an explicit dispose, not when called from a finalizer.
            if (disposing && menu != null)
                menu.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            menu = new System.Windows.Forms.ContextMenuStrip(components);
            this.SuspendLayout();
            // 
            // menu
            // 
            menu.Name = "menu";
            menu.ShowImageMargin = false;
            menu.ShowItemToolTips = false;
            menu.Size = new System.Drawing.Size(108, 92);
            this.ResumeLayout(false);


        }
        private string _strValue = "";

        #endregion

        #region Public Events
        public event EventHandler Changed;
        #endregion

        #region Public Properties

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; this.Invalidate(); }
        }

        [System.ComponentModel.Category("Data"), System.ComponentModel.Description("Specifies the value.")]
        public string Value
        {
            get
            {
                return _strValue;
            }
            set
            {
                // Setting the same text returns early without a repaint. This setter never raises
                // Changed; only a menu pick does.
                if (value == _strValue)
                    return;
                _strValue = value;
                this.Invalidate();
            }
        }

        private object _objValueTag = "";
        public object ValueTag
        {
            get { return _objValueTag; }
            set
            {
                // For object operands this is a reference comparison, so two separately boxed
                // equal numbers are not treated as the same and the lookup below still runs.
                if (value == _objValueTag)
                    return;

                _objValueTag = value;

                bool GotMatch = false;
                // Items are matched by comparing ToString results, and the first match wins. For
                // example, a tag of the int 5 matches a value of the string "5", and Value becomes
                // that item's text.
                foreach (ToolStripItem tsi in MenuItems)
                {
                    if (value != null)
                        if (tsi.Tag != null && tsi.Tag.ToString() == value.ToString())
                        {
                            Value = tsi.Text;
                            GotMatch = true;
                            break;
                        }
                }
                // When no item's tag matches, the tag's own string is shown, and null shows as
                // empty.
                if (!GotMatch)
                {
                    if (value == null)
                        Value = "";
                    else
                        Value = value.ToString();
                }

                this.Invalidate();
            }
        }

        #region Text Alignment

        private ContentAlignment _TextAlign = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; this.Invalidate(); }
        }

        private ContentAlignment _ValueTextAlign = ContentAlignment.MiddleCenter;
        public ContentAlignment ValueTextAlign
        {
            get { return _ValueTextAlign; }
            set { _ValueTextAlign = value; this.Invalidate(); }
        }
        #endregion
        /// <summary>
        /// The getter creates a menu if none exists. The setter ignores null and otherwise replaces
        /// all current items.
        /// </summary>
        public ToolStripItemCollection MenuItems
        {
            get
            {
                if (menu == null) menu = new ContextMenuStrip();
                return menu.Items;
            }
            set
            {
                if (value == null) return;
                menu.Items.Clear();
                menu.Items.AddRange(value);
            }
        }
        public ContextMenuStrip DropDownMenu
        {
            get
            {
                if (menu == null) menu = new ContextMenuStrip();
                return menu;
            }
        }
        
        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;

        private int _intSpinWidth = 61;
        public int SpinWidth
        {
            get { return _intSpinWidth; }
            // This setter does not invalidate, so a new width shows only at the next repaint. The
            // same holds for UnitWidth.
            set { _intSpinWidth = value;}
        }
        private int _intUnitWidth = 45;
        public int UnitWidth
        {
            get { return _intUnitWidth; }
            set { _intUnitWidth = value; }
        }

        private bool _blnShowUnits = true;
        public bool ShowUnits
        {
            get { return _blnShowUnits; }
            set { _blnShowUnits = value; this.Invalidate(); }
        }

        public enum SpinComboDisplayModes{
            Edit = 0,
            Readout = 1,
        }
        private SpinComboDisplayModes _Mode;
        public SpinComboDisplayModes DisplayMode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }
        #endregion

        #region Public Methods

        public ToolStripMenuItem AddMenuItem(string Name, object Tag = null)
        {
            ToolStripMenuItem NewItem = new ToolStripMenuItem(Name, null, MenuItemClicked);
            NewItem.Tag = Tag;
            menu.Items.Add(NewItem);
            return NewItem;
        }
        #endregion
        #region Events
        /// <summary>
        /// The image depends on state: the no-button background for Readout, the drop-down image
        /// for Edit, and the readout image whenever the control is disabled. The caption takes the
        /// area from the left edge up to PAD pixels before the box.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var G = e.Graphics;
            Bitmap bmp;
            if (Enabled)
            {
                if (_Mode == SpinComboDisplayModes.Readout)
                {
                    bmp = Resources.SpinLabeNoButtonlBG;
                }
                else
                {
                    bmp = Resources.SpinLabelDropDown;
                }
            }
            else
                bmp = Resources.SpinLabelReadout;
            Rectangle r = this.RectSpinner;
            Rectangle rTextRect = new Rectangle(0, 0, r.Left - PAD, r.Height);
            using (var sf = GraphicsHelper.FormatFromContentAlignment(_TextAlign))
            {
                using (var sfValue = GraphicsHelper.FormatFromContentAlignment(_ValueTextAlign))
                {
                    if (Enabled)
                        G.DrawString(this.Text, this.Font, Brushes.Black, rTextRect, sf);
                    else
                        G.DrawString(this.Text, this.Font, Brushes.DimGray, rTextRect, sf);


                    // The middle of the box is stretched from a single pixel column at x=10 of the
                    // image. With the default SpinWidth of 61, it fills 41 pixels starting at
                    // r.Left+10.
                    G.DrawImage(bmp,
                        new Rectangle(r.Left + SPIN_WIDTH, 0, r.Width - 20, SPIN_HEIGHT),
                        new Rectangle(SPIN_WIDTH, 0, 1, SPIN_HEIGHT),
                        GraphicsUnit.Pixel);

                    // The left cap is copied unscaled from the first 10 image columns.
                    G.DrawImage(bmp,
                        new Rectangle(r.Left, 0, SPIN_WIDTH, SPIN_HEIGHT),
                        new Rectangle(0, 0, SPIN_WIDTH, SPIN_HEIGHT),
                        GraphicsUnit.Pixel);
                    // The right cap comes from image columns 12 to 21 and is drawn in the last 10
                    // pixels of the box.
                    G.DrawImage(bmp,
                        new Rectangle(r.Right - SPIN_WIDTH, 0, SPIN_WIDTH, SPIN_HEIGHT),
                        new Rectangle(12, 0, SPIN_WIDTH, SPIN_HEIGHT),
                        GraphicsUnit.Pixel);

                    // The value is inset 4 pixels on each side and is not drawn at all while the
                    // control is disabled.
                    if (Enabled)
                    {
                        r.Inflate(-4, 0);
                        G.DrawString(_strValue, this.Font, Brushes.Black, r, sfValue);
                    }
                }


            }
            bmp.Dispose();
        }
        /// <summary>
        /// The box is right-aligned, leaving PAD pixels, plus UnitWidth when units are shown. For
        /// example, with Width 200 and ShowUnits true, x = 200-45-61-2 = 92, so the box spans 92 to
        /// 153. With ShowUnits false, x = 137.
        /// </summary>
        private Rectangle RectSpinner
        {
            get
            {
                if (_blnShowUnits)
                    return new Rectangle(this.Width - _intUnitWidth - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
                else
                    return new Rectangle(this.Width - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
            }
        }
        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            // Returning before the base call means the MouseClick event is not raised at all in
            // Readout mode.
            if (_Mode == SpinComboDisplayModes.Readout)
                return;

            base.OnMouseClick(e);

            Rectangle r = RectSpinner;
            if (r.Contains(e.Location))
            {
                // The menu opens at the box's bottom-left corner, converted to screen coordinates.
                menu.Show(this.PointToScreen(new Point(r.X, r.Bottom)));
            }
        }
        private void MenuItemClicked(object sender, EventArgs e)
        {
            var tsi = (ToolStripItem)sender;
            // Picking the item whose text is already shown does nothing and raises no Changed.
            if (tsi.Text == Value)
                return;
            // ValueTag is set first, then Value, so the picked item's text is what is shown.
            ValueTag = tsi.Tag;
            Value = tsi.Text;
            this.Invalidate();
            // Changed is raised only here, after the new value has been stored and a repaint has
            // been requested.
            if (Changed != null)
                Changed(this, new EventArgs());
        }

        #endregion
    }
}
