/*
 * A one-row Windows Forms strip for building a sort clause: callers register sortable fields, and
 * the user adds, retypes, flips the direction of, or removes sort entries by clicking. Registered
 * fields live in a dictionary keyed by name. The chosen entries live in an ordered list, and that
 * order is the order of the resulting clause. OnPaint lays out the caption, each entry and an add
 * button from left to right and records each entry's rectangle; OnMouseUp hit-tests against those
 * rectangles, so clicks are resolved against the last painted layout. Menu choices edit the entry
 * list, repaint and raise Changed, and OrderBy turns the list into text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
    public class OrderBuilder : Control
    {
        /// <summary>
        /// Bounds of the add button from the last paint. When every field is in use it gets zero
        /// size, so its Contains test never matches.
        /// </summary>
        Rectangle _rectAdd;

        /// <summary>
        /// Fields that may be sorted on, keyed by Name. Entries hold references to these objects,
        /// and FieldInUse compares them by reference.
        /// </summary>
        Dictionary<string, OrderBuilderField> _colFields = new Dictionary<string, OrderBuilderField>();
        /// <summary>
        /// Sort entries in clause order. A field appears in at most one entry, because AddCriteria
        /// and the menu both skip fields already in use.
        /// </summary>
        List<OrderBuilderItem> _colItems = new List<OrderBuilderItem>();
        private ContextMenuStrip _menuFields;
        /// <summary>
        /// Entry whose popup menu is open, or null when the menu was opened from the add button.
        /// OrderBuilderFieldClicked uses it to choose between replacing a field and adding an
        /// entry.
        /// </summary>
        internal OrderBuilderItem _selectedItem;
        /// <summary>
        /// Cleared once the user adds a first entry from the menu; AddCriteria leaves it set.
        /// </summary>
        private bool _blnShowStartupHelp = true;
        public event SimpleEventHandler Changed;

        public OrderBuilder()
            : base()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            base.Text = "";
            // Equal minimum and maximum heights fix the control at 24 pixels high.
            this.MaximumSize = new Size(10000, 24);
            this.MinimumSize = new Size(24, 24);
            this.Height = 24;
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Bindable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Repaints because the caption is drawn at the left of the strip and shifts every
                // entry after it.
                Invalidate();
            }
        }

        /// <summary>
        /// Joins each entry's clause with commas in list order, for example "Name ASC, Created
        /// DESC", and gives an empty string when there are no entries. Field names are inserted as
        /// given.
        /// </summary>
        public string OrderBy
        {
            get
            {
                StringBuilder s = new StringBuilder();

                foreach (OrderBuilderItem item in _colItems)
                {
                    if (s.Length > 0)
                        s.Append(", ");
                    s.Append(item.OrderBy);
                }
                return s.ToString();
            }
        }

        /// <summary>
        /// Registers a sortable field. Dictionary.Add throws ArgumentException if the name is
        /// already registered.
        /// </summary>
        public void AddField(string Name, string Caption = "")
        {
            OrderBuilderField f = new OrderBuilderField(Name, Caption);
            _colFields.Add(Name, f);
        }
              
        /// <summary>
        /// Adds a sort entry from code. Unknown names and fields already in an entry are ignored
        /// without error, and the call neither invalidates nor raises Changed.
        /// </summary>
        public void AddCriteria(string FieldName, bool DESC = false)
        {
            OrderBuilderField f;

            if (!_colFields.TryGetValue(FieldName, out f))
                return;
            if (FieldInUse(f))
                return;

            _colItems.Add(new OrderBuilderItem(f, DESC));
        }

        /// <summary>
        /// Registered fields not yet used by any entry, in dictionary enumeration order; this is
        /// the same filter ShowPopupMenu applies.
        /// </summary>
        List<OrderBuilderField> AvailableFields()
        {
            List<OrderBuilderField> OtherFields = new List<OrderBuilderField>();
            foreach (OrderBuilderField field in _colFields.Values)
            {
                if (!FieldInUse(field))
                    OtherFields.Add(field);
            }
            return OtherFields;
        }

        /// <summary>
        /// Uses reference comparison, so a different field object with the same name never counts
        /// as in use.
        /// </summary>
        private bool FieldInUse(OrderBuilderField field)
        {
            foreach (OrderBuilderItem item in _colItems)
            {
                if (ReferenceEquals(item.Field, field))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the field definitions. Entries already in the list keep their field
        /// references and remain in OrderBy.
        /// </summary>
        public void ClearFields()
        {
            _colFields.Clear();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (SolidBrush b = new SolidBrush(Color.FromArgb(232, 232, 232))) e.Graphics.FillRectangle(b, ClientRectangle);

            using (Pen p = new Pen(Color.FromArgb(168, 168, 168))) e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);

            // x is the running left edge, and each drawn element advances it by its width plus a
            // 3-pixel gap.
            int x = 3;
            if (Text.Length > 0)
            {
                using (Font f = new Font("Tahoma", 9))
                {
                    SizeF s = e.Graphics.MeasureString(Text, f);
                    e.Graphics.DrawString(Text, f, Brushes.Black, 3, 4);
                    // Example: a caption 50 pixels wide leaves x at 3 + 50 + 3 + 3 = 59 for the
                    // first entry.
                    x += (int)s.Width + 3 + 3;
                }
            }

            foreach (OrderBuilderItem item in _colItems)
            {
                // Paint also stores the entry's rect, which OnMouseUp relies on for hit testing.
                item.Paint(e.Graphics, x);
                x += item.rect.Width + 3;
            }

            // The add button shows while some field is unused, and also when no fields exist. With
            // 3 fields and 3 entries it is hidden.
            if (_colFields.Count > _colItems.Count || _colFields.Count == 0)
            {
                _rectAdd = new Rectangle(x, 3, 17, 17);
                using (Image add = Resources.OrderBuilderAdd) e.Graphics.DrawImage(add, _rectAdd, new Rectangle(0, 0, 17, 17), GraphicsUnit.Pixel);
            }
            else
            {
                // Zero size keeps the button unclickable while preserving its position for the
                // help text.
                _rectAdd = new Rectangle(x, 3, 0, 0);
            }

            // The hint, a Marlett glyph followed by text, is anchored to the right edge of the add
            // button.
            if (_blnShowStartupHelp)
            {
                using (Font f = new Font("Tahoma", 8))
                {
                    using (Font m = new Font("Marlett", 10)) e.Graphics.DrawString("3", m, Brushes.DimGray, _rectAdd.Right, _rectAdd.Top + 2);
                    e.Graphics.DrawString("Click the add to add a field to sort", f, Brushes.DimGray, _rectAdd.Right + 9, _rectAdd.Top + 2);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Cleared first so a click on the add button opens the menu in add mode rather than
            // editing a previous entry.
            _selectedItem = null;
            foreach (OrderBuilderItem item in _colItems)
            {
                // OrderRect is the left 13 pixels of the entry, so this test must come before the
                // whole-entry test; otherwise a click on the arrow would open the menu instead of
                // toggling direction.
                if (item.OrderRect.Contains(e.Location))
                {
                    item.DESC = !item.DESC;
                    Invalidate();
                    RaiseChanged();
                    return;
                }
                if (item.rect.Contains(e.Location))
                {
                    _selectedItem = item;
                    this.ShowPopupMenu(item.rect);
                    return;
                }
            }

            if (_rectAdd.Contains(e.Location))
            {
                this.ShowPopupMenu(_rectAdd);
                return;
            }
        }

        /// <summary>
        /// Reuses one menu and rebuilds it on every call: unused fields first, then a Remove entry
        /// when an existing entry is being edited. If nothing would be listed, no menu is shown.
        /// The location is in control coordinates.
        /// </summary>
        private void ShowPopupMenu(Rectangle rect)
        {
            if (_menuFields == null)
            {
                _menuFields = new ContextMenuStrip();
            }
            _menuFields.Items.Clear();

            ToolStripMenuItem item;

            foreach (OrderBuilderField field in _colFields.Values)
            {
                if (!FieldInUse(field))
                {
                    item = new ToolStripMenuItem(field.Caption, null, new EventHandler(OrderBuilderFieldClicked));
                    item.Tag = field;
                    _menuFields.Items.Add(item);
                }
            }
            if (_selectedItem != null)
            {
                _menuFields.Items.Add(new ToolStripSeparator());
                item = (ToolStripMenuItem)_menuFields.Items.Add("Remove Item", SYTAREX.UI.Properties.Resources.SortArrowRemove, new EventHandler(RemoveItemClicked));
            }
            if (_menuFields.Items.Count > 0)
            {
                _menuFields.Show(this, rect.Location);
            }
        }

        private void RemoveItemClicked(object sender, EventArgs e)
        {
            // Later entries move left on the next paint, and the removed clause drops out of
            // OrderBy.
            _colItems.Remove(_selectedItem);
            _selectedItem = null;
            Invalidate();
            RaiseChanged();
        }

        private void OrderBuilderFieldClicked(object sender, EventArgs e)
        {
            // Tag holds the field object set when the menu was built.
            OrderBuilderField f = (OrderBuilderField)(sender as ToolStripMenuItem).Tag;
            if (_selectedItem == null)
            {
                _colItems.Add(new OrderBuilderItem(f, false));
                _blnShowStartupHelp = false;
            }
            else
            {
                // Retyping an entry keeps its direction and position. Only unused fields are
                // offered, so no field ends up in two entries.
                _selectedItem.Field = f;
            }
            Invalidate();
            RaiseChanged();
        }

        /// <summary>
        /// Passes the control itself as the handler's only argument.
        /// </summary>
        private void RaiseChanged()
        {
            if (Changed != null)
                Changed(this);
        }

    }

    /// <summary>
    /// Sortable field: Name goes into the sort clause, and Caption is what the strip and the menu
    /// display.
    /// </summary>
    public class OrderBuilderField
    {
        public string Name = "";
        public string Caption = "";

        public string OrderByName
        {
            get
            {
                // Returns Name unchanged.
                return string.Format("{0}", Name);
            }
        }
        public OrderBuilderField(string Name, string Caption = "")
        {
            // An empty caption is replaced by the name.
            if (Caption.Length == 0)
                Caption = Name;
            this.Name = Name;
            this.Caption = Caption;

        }
    }

    /// <summary>
    /// One sort entry, holding a field reference, a direction and its on-screen bounds.
    /// </summary>
    class OrderBuilderItem
    {
        internal OrderBuilderField Field;
        internal bool DESC;
        /// <summary>
        /// Set by Paint and empty until the entry has been drawn once, so hit tests before the
        /// first paint match nothing.
        /// </summary>
        internal Rectangle rect;

        public OrderBuilderItem(OrderBuilderField Field, bool DESC = false)
        {
            this.Field = Field;
            this.DESC = DESC;
        }

        /// <summary>
        /// Left 13x17 part of the entry, where the direction arrow is drawn; clicking it toggles
        /// DESC.
        /// </summary>
        public Rectangle OrderRect
        {
            get
            {
                Rectangle r = rect;
                r.Width = 13;
                r.Height = 17;
                return r;
            }
        }

        /// <summary>
        /// Field name followed by ASC or DESC, for example "Price DESC".
        /// </summary>
        public string OrderBy
        {
            get
            {
                if (DESC)
                    return string.Format("{0} DESC", Field.Name);
                else
                    return string.Format("{0} ASC", Field.Name);
            }
        }

        /// <summary>
        /// Entry width is the caption width plus 24, leaving room for the arrow and end caps. The
        /// skin is drawn in three slices: a 7-pixel left cap from source columns 0-6, the 1-pixel
        /// column at source x 6 stretched across the middle, and a 12-pixel right cap from source
        /// columns 8-19. Example: a 40-pixel caption gives a 64-pixel entry whose middle runs 45
        /// pixels from X+7 and whose right cap starts at X+52.
        /// </summary>
        public void Paint(Graphics g, int X)
        {
            using (Font f = new Font("Tahoma", 9))
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    
                    SizeF s = g.MeasureString(Field.Caption, f);
                    rect = new Rectangle(X, 3, (int)s.Width + 24, 20);
                    using (Bitmap bmp = Resources.OrderBuilderCombo)
                    {
                        g.DrawImage(bmp, new Rectangle(X + 7, rect.Top, rect.Width - 7 - 12, 17), new Rectangle(6, 0, 1, 17), GraphicsUnit.Pixel);
                        g.DrawImage(bmp, rect.Left, rect.Top, new Rectangle(0, 0, 7, 17), GraphicsUnit.Pixel);
                        g.DrawImage(bmp, new Rectangle(rect.Right - 12, rect.Top, 12, 17), new Rectangle(8, 0, 12, 17), GraphicsUnit.Pixel);
                    }

                    // The two arrow images are drawn at slightly different vertical offsets.
                    if (DESC)
                        using (Bitmap arrow = Resources.SortArrowDESC) g.DrawImage(arrow, rect.Left + 6, rect.Top + 5);
                    else
                        using (Bitmap arrow = Resources.SortArrowAsc) g.DrawImage(arrow, rect.Left + 6, rect.Top + 4);

                    g.DrawString(Field.Caption, f, Brushes.Black, rect.Left + 16, rect.Top + 1);

                }

            }
        }
    }
}
