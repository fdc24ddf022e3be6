/*
 * A fixed-height, button-styled control that opens a popup holding a checkbox ListView, letting
 * several entries from a key-to-label dictionary be picked at once. Items fills the list, Text
 * joins the checked labels for display, and Value reads or writes the checked keys as a
 * comma-separated string. Checking an entry triggers ItemChecked, then UpdateValue, then
 * UpdateState, which repaints and raises Changed. Mouse flags select which 21-pixel row of a
 * background sprite is painted, and a designer adds a baseline snapline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Misc
{
    [Designer(typeof(MultiComboBoxDesigner))]
    public class MultiComboBox : Control
    {
        public event EventHandler Changed;
        bool _blnMouseDown = false;

        bool _blnMouseOverButton = false;
        private Popup _popupAttributes;
        private ListView _popupListView;

        public MultiComboBox()
        {
            // Double buffering plus painting everything in WM_PAINT stops the three-part
            // background from flickering as the hover and pressed states change.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            InitializeComponent();


            // create the popup listbox that the popup will hold
            _popupListView = new ListView();
            _popupListView.Size = new Size(400, 200);
            // The ListView is created and sized before being handed to the Popup, which shows it
            // as its content.
            _popupAttributes = new Popup(_popupListView);

            _popupListView.CheckBoxes = true;
            _popupListView.View = View.List;
            _popupListView.ItemChecked += UpdateValue;
            


            // After the popup closes, the control repaints so Text reflects the boxes checked
            // while it was open.
            _popupAttributes.Closed += _popupAttributes_Closed;

            _items = new Dictionary<string, string>();
        }

        void _popupAttributes_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Height is pinned to 21 pixels, the same as one row of the background sprite, while the
        /// width can range from 21 to 2000.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            this.MaximumSize = new Size(2000, 21);
            this.MinimumSize = new Size(21, 21);
            this.Size = new Size(21, 21);


            ResumeLayout(false);
            
            
        }

        internal void ClosePopup()
        {
            this._popupAttributes.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Row offset into the sprite: 0 normal, 21 hovered, 42 hovered and pressed, 63
            // disabled; pressed alone without hover stays at 0.
            int sourcey = 0;

            if (Enabled)
            {
                if (_blnMouseOverButton)
                {
                    sourcey = 21;

                    if (_blnMouseDown)
                    {
                        sourcey = 42;
                    }
                }

            }
            else
            {
                sourcey = 63;
            }
            // Three slices build the background: a 3-pixel left cap at x=0, a 16-pixel right cap
            // placed at Width-13, and a 2-pixel middle strip stretched to Width-16 starting at
            // x=3, all cut from the chosen row.
            e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground2, 0, 0, 
                new Rectangle(0, sourcey, 3, 21), GraphicsUnit.Pixel);
            e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground2, this.Width - 13, 0, 
                new Rectangle(5, sourcey, 16, 21), GraphicsUnit.Pixel);
            e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground2, 
                new Rectangle(3, 0, Width - 16, 21), new Rectangle(3, sourcey, 2, 21), GraphicsUnit.Pixel);


            Rectangle bounds = ClientRectangle;
            bounds.Inflate(-2, -4);
            bounds.Width -= 10;
            bounds.Y -= 1;
            // Text is drawn at a fixed (4,3) in 9pt Tahoma; the snapline baseline at 15 in the
            // designer is set to match this position.
            using (Font font = new Font("Tahoma", 9, FontStyle.Regular))
                e.Graphics.DrawString(this.Text, font, Brushes.Black, 4, 3);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOverButton = true;

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOverButton = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _blnMouseDown = true;
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _blnMouseDown = false;

            Invalidate();
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The popup is positioned against this control, and then both it and its ListView are
            // given a height of 200 while keeping their current widths.
            _popupAttributes.Show(this);
            int count = 10;

            count = 200;
            _popupAttributes.Size = new Size(_popupAttributes.Width, count);
            _popupListView.Size = new Size(_popupListView.Width, count);
        }


        public void UpdateState()
        {
            Invalidate();

            if (Changed != null)
            {
                Changed(this, null);
            }
        }

        /// <summary>
        /// This hides Control.Text and is computed from the check boxes each time, so no stored
        /// text exists; with nothing checked it shows "(ALL)".
        /// </summary>
        public string Text
        {
            get 
            {
                var filters = new List<string>();
                foreach (ListViewItem item in _popupListView.Items)
                {
                    if (item.Checked)
                    {
                        filters.Add(item.Text);
                    }
                }

                if (filters.Count > 0)
                    return string.Join(", ", filters);
                else
                    return "(ALL)";
            }
        }


        /// <summary>
        /// Keys come from each ListViewItem's Tag, set from the dictionary key in Items; for
        /// example, keys "a" and "c" checked give "a,c", and none checked gives an empty string.
        /// </summary>
        public string Value
        {
            get
            {
                var filters = new List<string>();
                foreach (ListViewItem item in _popupListView.Items)
                {
                    if (item.Checked)
                    {
                        filters.Add(item.Tag.ToString());
                    }
                }

                return string.Join(",", filters);

                
            }
            set 
            {
                // Every item is reset, not just the listed ones: a key that is absent from the
                // split list becomes unchecked, and values are compared exactly with no trimming,
                // so "a, c" does not match key "c".
                var vals = new List<string>(value.Split(','));
                
                foreach (ListViewItem item in _popupListView.Items)
                {
                    item.Checked = vals.Contains(item.Tag.ToString());
                }

                Invalidate();
            }
            
        }

        Dictionary<string, string> _items = new Dictionary<string, string>();

        public Dictionary<string, string> Items
        {
            get
            {
                return _items;
            }
            set
            {
                // The list is always cleared, so a null dictionary leaves the popup empty; entries
                // are added in the dictionary's enumeration order, label as Text and key as Tag.
                _items = value;
                _popupListView.Items.Clear();

                if (value == null)
                {
                    return;
                }

                foreach (var item in value)
                {
                    var itemsItem = new ListViewItem();
                    itemsItem.Text = item.Value;
                    itemsItem.Tag = item.Key;
                    _popupListView.Items.Add(itemsItem);
                }

                Invalidate();
            }
        }

        void UpdateValue(object sender, EventArgs e)
        {
            UpdateState();
        }

        public void Clear()
        {
            // Unlike the Items setter, this neither repaints nor raises Changed.
            _items = new Dictionary<string, string>();
            _popupListView.Items.Clear();
        }
    }

    internal class MultiComboBoxDesigner : ControlDesigner
    {
        #region prop SnapLines

        public override System.Collections.IList SnapLines
        {
            get
            {
                System.Collections.IList ctlSnapLines = base.SnapLines;
                // Add a baseline snapline
                ctlSnapLines.Add(new SnapLine(SnapLineType.Baseline, 15));
                return ctlSnapLines;
            }
        }

        #endregion
    }
}
