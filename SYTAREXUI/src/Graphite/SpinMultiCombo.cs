/*
 * A fixed-height multi-select combo control: a caption on the left, and to its right a skinned
 * value box showing the selected values joined by commas, which opens a menu of checkable items
 * when clicked. Selection is stored twice: as display texts in Values and as item tags in
 * ValueTags. Clicking a menu item toggles it, rebuilds both lists from the checked items in menu
 * order, and raises Changed. Setting ValueTags or ValueTag from code maps tags back to menu items
 * to recompute Values, so the menu items must be added first. RectSpinner gives the value box
 * position for both painting and the click hit test.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SYTAREX.UI.Properties;
using System.Collections.Generic;
using System.Linq;
using System;

namespace SYTAREX.UI.Graphite
{
    public class SpinMultiCombo : UserControl
    {
        /// <summary>
        /// Readout shows the values with the no-button skin and ignores clicks. Edit shows the
        /// drop-down skin and opens the menu on click.
        /// </summary>
        public enum SpinMultiComboDisplayModes
        {

            Edit,
            Readout

        }

        const int PAD = 2;
        const int SPIN_HEIGHT = 15;
        const int SPIN_WIDTH = 10;

        public event System.EventHandler Changed;

        SpinMultiComboDisplayModes _Mode;

        public SpinMultiCombo()
            : base()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Equal minimum and maximum heights fix the control at 15 pixels high.
            this.MinimumSize = new Size(100, SPIN_HEIGHT);
            this.MaximumSize = new Size(99100, SPIN_HEIGHT);
            this.Padding = new Padding(0, 0, 47, 0);

            menu.Name = "menu";
            menu.ShowImageMargin = true;
            menu.ShowItemToolTips = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Bitmap Skin;

            // When disabled, the readout skin is used regardless of mode, and the values text is
            // not drawn.
            if (this.Enabled)
            {
                if (_Mode == SpinMultiComboDisplayModes.Readout)
                    Skin = Resources.SpinLabeNoButtonlBG;
                else
                    Skin = Resources.SpinLabelDropDown;
            }
            else
            {
                Skin = Resources.SpinLabelReadout;
            }

            Rectangle rectValue = RectSpinner;
            // The caption fills the space left of the value box, minus a 2-pixel gap.
            Rectangle rectCaption = new Rectangle(0, 0, rectValue.Left - 2, rectValue.Height);

            using (StringFormat sf = GraphicsHelper.FormatFromContentAlignment(_TextAlign))
            {
                using (StringFormat sfValue = GraphicsHelper.FormatFromContentAlignment(_ValueTextAlign))
                {
                    if (this.Enabled)
                        g.DrawString(this.Text, this.Font, Brushes.Black, rectCaption, sf);
                    else
                        g.DrawString(this.Text, this.Font, Brushes.DimGray, rectCaption, sf);

                    // The skin is drawn in three slices: the 1-pixel column at source x 10
                    // stretched across the middle, a 10-pixel left cap from source columns 0-9,
                    // and a 10-pixel right cap from source columns 12-21. With a 61-pixel box the
                    // middle spans 41 pixels.
                    g.DrawImage(Skin, new Rectangle(rectValue.Left + SPIN_WIDTH, 0, rectValue.Width - 20, SPIN_HEIGHT), new Rectangle(SPIN_WIDTH, 0, 1, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    g.DrawImage(Skin, new Rectangle(rectValue.Left, 0, SPIN_WIDTH, SPIN_HEIGHT), new Rectangle(0, 0, SPIN_WIDTH, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    g.DrawImage(Skin, new Rectangle(rectValue.Right - SPIN_WIDTH, 0, SPIN_WIDTH, SPIN_HEIGHT), new Rectangle(12, 0, SPIN_WIDTH, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    if (this.Enabled)
                    {
                        // Shrinks the text area by 4 pixels on each side so the values do not
                        // touch the caps.
                        rectValue.Inflate(-4, 0);
                        string s = string.Join(", ", Values);
                        g.DrawString(s, this.Font, Brushes.Black, rectValue, sfValue);
                    }

                }

            }
            // The bitmap fetched for this paint is disposed after drawing.
            Skin.Dispose();
        }

        /// <summary>
        /// The value box is SpinWidth wide and ends 2 pixels from the right edge, or UnitWidth
        /// further left when ShowUnits is set. Example: Width 200, SpinWidth 61 and UnitWidth 45
        /// give X 92 and right edge 153 with units, or X 137 without.
        /// </summary>
        Rectangle RectSpinner
        {
            get
            {
                if (_blnShowUnits)
                    return new Rectangle(this.Width - _intUnitWidth - _intSpinWidth - 2, 0, _intSpinWidth, SPIN_HEIGHT);
                else
                    return new Rectangle(this.Width - _intSpinWidth - 2, 0, _intSpinWidth, SPIN_HEIGHT);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Description("Specifies the value.")]
        [System.ComponentModel.Category("Data")]
        public List<string> Values
        {
            get
            {
                return _values;
            }
            // Copies the input and replaces the list only if the count differs or some new value
            // is missing from the current list; otherwise the current list and its order stay. For
            // example, [B, A] over [A, B] leaves [A, B], and [A, A] over [A, B] also leaves it
            // unchanged. No Changed event is raised here.
            set
            {
                List<string> newValues = new List<string>();
                bool bln = false;
                foreach (string s in value)
                {
                    newValues.Add(s);
                    if (!_values.Contains(s))
                        bln = true;
                }
                if (newValues.Count != _values.Count)
                    bln = true;
                if (!bln)
                    return;
                _values = newValues;

                this.Invalidate();
            }
        }

        /// <summary>
        /// The getter joins with ", " and the setter splits on the same separator, so an empty
        /// string becomes a single empty value and a value containing ", " becomes several.
        /// </summary>
        public string Value
        {
            get
            {
                return (string.Join(", ", Values));
            }
            set
            {
                Values = (value.Split(new string[] { ", " }, StringSplitOptions.None).ToList<string>());
            }
        }

        public List<object> ValueTags
        {
            get
            {
                return _valueTags;
            }
            // Always stores the new tag list, then recomputes Values by walking the menu in order;
            // tagged items are selected when their tag's string form is among the new tags.
            // Repaint happens only when the tag list changed in count or content, though assigning
            // Values may repaint by itself. Every entry in MenuItems is cast to ToolStripMenuItem,
            // so the menu must hold only such items.
            set
            {
                List<string> bValues = new List<string>();
                List<object> newValues = new List<object>();
                List<string> newStringValues = new List<string>();
                bool bln = false;
                foreach (object o in value)
                {
                    newValues.Add(o);
                    newStringValues.Add(Convert.ToString(o));
                    if (!_valueTags.Contains(o))
                        bln = true;
                }

                if (newValues.Count != _valueTags.Count)
                    bln = true;

                _valueTags = newValues;

                foreach(ToolStripMenuItem tsmi in MenuItems)
                {
                    // Items without a Tag keep their selection from the current Values.
                    if (tsmi.Tag == null ? _values.Contains(tsmi.Text) : newStringValues.Contains(tsmi.Tag.ToString()))
                    {
                        bValues.Add(tsmi.Text);
                    }
                }
                Values = bValues;

                if (!bln == true)
                    return;
                this.Invalidate();
            }
        }

        public string ValueTag
        {
            get
            {
                return (string.Join(", ", ValueTags));
            }
            // Splits the text on ", " and collects the Tag of each menu item whose tag string
            // matches, in menu order, then passes them to ValueTags. Every menu item needs a
            // non-null Tag here, because ToString is called on each one.
            set
            {
                List<object> newValues = new List<object>();

                foreach(ToolStripMenuItem tsmi in MenuItems)
                {
                    if (value.Split(new string[] { ", " }, StringSplitOptions.None).Contains(tsmi.Tag.ToString()))
                    {
                        newValues.Add(tsmi.Tag);
                    }
                }
                ValueTags = newValues;

            }
        }

        /// <summary>
        /// Selected display texts and the selected items' tags; after a menu click both follow menu
        /// order.
        /// </summary>
        List<string> _values = new List<string>();
        List<object> _valueTags = new List<object>();

        /// <summary>
        /// Default width of the value box and of the space reserved to its right for units.
        /// </summary>
        int _intSpinWidth = 61;
        int _intUnitWidth = 45;
        bool _blnShowUnits = true;

        ContentAlignment _TextAlign = ContentAlignment.MiddleLeft;
        ContentAlignment _ValueTextAlign = ContentAlignment.MiddleCenter;

        public ContentAlignment TextAlign
        {
            get
            {
                return _TextAlign;
            }
            set
            {
                _TextAlign = value;
                Invalidate();
            }
        }
        public ContentAlignment ValueTextAlign
        {
            get
            {
                return _ValueTextAlign;
            }
            set
            {
                _ValueTextAlign = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Owned by this control and disposed with it.
        /// </summary>
        ContextMenuStrip menu = new ContextMenuStrip();

        protected override void Dispose(bool disposing)
        {
            if (disposing && menu != null)
                menu.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The setter ignores null and replaces all items. Only items created by AddMenuItem are
        /// wired to MenuItemClicked here.
        /// </summary>
        public ToolStripItemCollection MenuItems
        {
            get
            {
                if (menu == null)
                    menu = new ContextMenuStrip();
                return menu.Items;
            }
            set
            {
                if (value == null)
                    return;
                menu.Items.Clear();
                menu.Items.AddRange(value);
            }
        }

        public ContextMenuStrip DropDownMenu
        {
            get
            {
                if (menu == null)
                    menu = new ContextMenuStrip();
                return menu;
            }
        }

        /// <summary>
        /// Width changes take effect at the next repaint, because neither this setter nor the
        /// UnitWidth setter invalidates.
        /// </summary>
        public int SpinWidth
        {
            get
            {
                return _intSpinWidth;
            }
            set
            {
                _intSpinWidth = value;
            }
        }

        public int UnitWidth
        {
            get
            {
                return _intUnitWidth;
            }
            set
            {
                _intUnitWidth = value;
            }
        }

        public bool ShowUnits
        {
            get
            {
                return _blnShowUnits;
            }
            set
            {
                _blnShowUnits = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A mode change shows at the next repaint; the setter does not invalidate.
        /// </summary>
        public SpinMultiComboDisplayModes DisplayMode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        /// <summary>
        /// Appends a checkable entry that keeps Tag as given; clicking it goes through
        /// MenuItemClicked.
        /// </summary>
        public ToolStripMenuItem AddMenuItem(string Name, object Tag = null)
        {
            ToolStripMenuItem i = new ToolStripMenuItem(Name, null, new EventHandler(MenuItemClicked));
            i.Tag = Tag;
            menu.Items.Add(i);
            return i;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Readout mode ignores clicks entirely, including the base handler.
            if (_Mode == SpinMultiComboDisplayModes.Readout)
                return;

            base.OnMouseClick(e);
            Rectangle r = RectSpinner;
            // Only clicks inside the value box open the menu; check marks are refreshed from the
            // current selection first.
            if (r.Contains(e.Location))
            {
                foreach(ToolStripMenuItem item in this.MenuItems)
                {
                    // Tags are stored as objects but compared here as strings, so a match on item
                    // text usually decides the check. Items without a Tag are matched by text only.
                    item.Checked = _values.Contains(item.Text) || (item.Tag != null && _valueTags.Contains(item.Tag.ToString()));
                }

                // The menu opens just below the left corner of the value box, converted to screen
                // coordinates.
                menu.Show(PointToScreen(new Point(r.X, r.Bottom)));
            }
        }

        void MenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem i = (ToolStripMenuItem)sender;
            // The item's own check mark is flipped before the scan, so its new state is included.
            i.Checked = !i.Checked;

            List<string> newValues = new List<string>();
            List<object> newValueTags = new List<object>();
            foreach(ToolStripMenuItem item in this.MenuItems)
            {
                if (item.Checked)
                {
                    newValues.Add(item.Text);
                    newValueTags.Add(item.Tag);
                }
            }
            // Values is set first, so when the ValueTags setter recomputes Values from the menu it
            // sees the new selection for untagged items. Untagged checked items contribute null to
            // the tag list.
            Values = newValues;
            ValueTags = newValueTags;

            Invalidate();
            // Raised after every menu toggle; setting the properties from code does not raise it.
            if (Changed != null)
                Changed(this, new EventArgs());
        }
    }
}
