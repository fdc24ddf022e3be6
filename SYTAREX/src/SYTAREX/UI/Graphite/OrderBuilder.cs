/*
 * Lets the user build a sort order from a set of registered fields and returns it as one "field,
 * field" string through OrderBy. Fields added with AddField are the candidates, and each chosen
 * field becomes an OrderBuilderItem drawn left to right after the optional caption text. A
 * mouse-up on an item's order area flips its direction. A mouse-up on the item body opens a menu
 * to swap its field or remove it, and one on the add glyph opens a menu of unused fields. Every
 * user change repaints and raises Changed. _selectedItem carries the item a popup applies to, from
 * OnMouseUp to the menu click handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public class OrderBuilder: Control
    {
        /// <summary>
        /// Backing delegate for Changed; RaiseChanged invokes it with this control as the argument.
        /// </summary>
        private SimpleEventHandler EventChanged;
        /// <summary>
        /// Hit area of the add glyph, recomputed only in OnPaint, so clicks are tested against the
        /// last painted layout; it has zero size when no unused field remains.
        /// </summary>
        private Rectangle _rectAdd;
        /// <summary>
        /// Created on the first popup and reused; its items are rebuilt on each ShowPopupMenu.
        /// </summary>
        private ContextMenuStrip _menuFields;
        /// <summary>
        /// The item a popup was opened for; null means the popup adds a new item instead of
        /// changing one. OnMouseUp resets it on every click.
        /// </summary>
        internal OrderBuilderItem _selectedItem;
        public event SimpleEventHandler Changed
        {
            add { EventChanged += value; }
            remove { EventChanged -= value; }
        }

        /// <summary>
        /// Keyed by Name; AddField throws on a duplicate name because Dictionary.Add does.
        /// </summary>
        private Dictionary<string, OrderBuilderField> _colFields = new Dictionary<string, OrderBuilderField>();
        /// <summary>
        /// List order is sort priority: OrderBy joins items in this order and OnPaint draws them in
        /// it.
        /// </summary>
        private List<OrderBuilderItem> _colItems = new List<OrderBuilderItem>();
        /// <summary>
        /// Cleared only when a field is added through the menu; AddCriteria leaves the hint
        /// visible.
        /// </summary>
        private bool _blnShowStartupHelp = true;

        public OrderBuilder()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            base.Text = "";
            // Minimum and maximum height are both 24, so the strip's height stays fixed while its
            // width can grow.
            MaximumSize = new Size(10000, 24);
            MinimumSize = new Size(24, 24);
            Height = 24;
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get { return base.Text;  }
            set
            {
                base.Text = value;
                // The caption is drawn at the left and shifts every item, so a new text needs a
                // repaint.
                Invalidate();
            }
        }

        public string OrderBy
        {
            get
            {
                // Items yielding "A" and "B DESC" give "A, B DESC"; with no items the result is an
                // empty string.
                StringBuilder val = new StringBuilder();

                foreach (OrderBuilderItem item in _colItems)
                {
                    if (val.Length > 0) val.Append(", ");                    
                    val.Append(item.OrderBy);
                }
                return val.ToString();
            }
        }

        public void AddField(string Name, string Caption = "")
        {
            // Only registers the field; no repaint and no Changed event.
            OrderBuilderField field = new OrderBuilderField(Name, Caption);
            _colFields.Add(Name, field);
        }

        public void AddCriteria(string FieldName, bool DESC = false)
        {
            OrderBuilderField field;

            // Unknown names are ignored silently, and a field already in use is not added twice;
            // neither path repaints or raises Changed.
            if (_colFields.TryGetValue(FieldName, out field) == false) return;

            if (FieldInUse(field) == false) _colItems.Add(new OrderBuilderItem(field, DESC));            
        }

        private List<OrderBuilderField>  AvailableFields()
        {
            List<OrderBuilderField> list = new List<OrderBuilderField>();
            foreach (OrderBuilderField field in _colFields.Values)
            {
                if (FieldInUse(field) == false)  list.Add(field);                
            }
            return list;
        }

        /// <summary>
        /// Compares by reference, so only the exact field object registered under a name counts as
        /// in use.
        /// </summary>
        private bool FieldInUse(OrderBuilderField field)
        {
            foreach (OrderBuilderItem item in _colItems)
            {
                if (item.Field == field) return true;
            }
            return false;
        }

        public void ClearFields()
        {
            // Only the candidate list is emptied; existing items keep their fields and still
            // appear in OrderBy.
            _colFields.Clear();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(232, 232, 232))) e.Graphics.FillRectangle(brush, ClientRectangle);
            using (Pen pen = new Pen(Color.FromArgb(168, 168, 168))) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);

            // Running x position in pixels: after a caption 40 px wide, items start at 3 + 40 + 6
            // = 49.
            int x = 3;
            if (Text.Length > 0)
            {
                using (Font font = new Font("Tahoma", 9.0f))
                {
                    SizeF txtSize = e.Graphics.MeasureString(Text, font);

                    e.Graphics.DrawString(Text, font, Brushes.Black, 3, 4);
                    x += (int)txtSize.Width + 3 + 3;
                }
            }

            foreach (OrderBuilderItem item in _colItems)
            {
                item.Paint(e.Graphics, x);
                // Each item is followed by a 3 px gap before the next one or the add glyph.
                x += item.rect.Width + 3;
            }
            
            // The glyph shows while some field is unused, and also when no fields are registered
            // at all.
            if (_colFields.Count > _colItems.Count || _colFields.Count == 0)
            {                
                _rectAdd = new Rectangle(x, 3, 17, 17);
                using (Bitmap add = SYTAREX.UI.Properties.Resources.OrderBuilderAdd) e.Graphics.DrawImage(add, _rectAdd, new Rectangle(0, 0, 17, 17), GraphicsUnit.Pixel);
            }
            else
            {
                // Zero size disables the click area but keeps x, so the hint text still lines up
                // after the last item.
                _rectAdd = new Rectangle(x, 3, 0, 0);
            }
            
            if (_blnShowStartupHelp)
            {
                using (Font font = new Font("Tahoma", 8.0f))
                {
                   using (Font marlett = new Font("Marlett", 10.0f)) e.Graphics.DrawString("3", marlett, Brushes.DimGray, _rectAdd.Right, _rectAdd.Top + 2);
                   e.Graphics.DrawString("Click the add to add a field to sort", font, Brushes.DimGray, _rectAdd.Right + 9, _rectAdd.Top + 2);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _selectedItem = null;
            foreach (OrderBuilderItem item in _colItems)
            {
                // The order area is tested before the body for each item, so a click there flips
                // the direction instead of opening the menu.
                if (item.OrderRect.Contains(e.Location))
                {
                    item.DESC = !item.DESC;
                    Invalidate();
                    RaiseChanged();
                    return;
                }
                else if (item.rect.Contains(e.Location))
                {
                    _selectedItem = item ;
                    ShowPopupMenu(item.rect);
                    return;
                }
            }
            
            // _selectedItem is null here, so a field picked from this menu is added as a new
            // ascending item.
            if (_rectAdd.Contains(e.Location)) ShowPopupMenu(_rectAdd);
        }

        private void ShowPopupMenu(Rectangle rect)
        {
           if (_menuFields == null) _menuFields = new ContextMenuStrip();

            _menuFields.Items.Clear();
            foreach (OrderBuilderField field in _colFields.Values)
            {
                // Only unused fields are listed, so an item's own current field never appears as a
                // replacement choice.
                if (FieldInUse(field) == false)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(field.Caption, null, OrderBuilderFieldClicked);
                    item.Tag = field;
                    _menuFields.Items.Add(item);
                }
            }

            if (_selectedItem != null)
            {
                _menuFields.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem item;
                item = (ToolStripMenuItem)_menuFields.Items.Add("Remove Item", SYTAREX.UI.Properties.Resources.SortArrowRemove, RemoveItemClicked);
            }

            // Nothing is shown when the menu has no entries; it opens at the clicked rectangle's
            // top-left corner in control coordinates.
            if (_menuFields.Items.Count > 0) _menuFields.Show(this, rect.Location);            
        }
        
        private void RemoveItemClicked(object sender, EventArgs e)
        {
            this._colItems.Remove(_selectedItem);
            this._selectedItem = null;
            Invalidate();
            RaiseChanged();
        }

        private void OrderBuilderFieldClicked(object sender, EventArgs e)
        {
            // Tag holds the field attached when the menu was built.
            OrderBuilderField field = (OrderBuilderField)((ToolStripMenuItem)sender).Tag;
            if (_selectedItem == null)
            {
                _colItems.Add(new OrderBuilderItem(field, false));
                _blnShowStartupHelp = false;
            }
            else
            {
                // Swaps the field but keeps the item's position and direction.
                _selectedItem.Field = field;
            }

            Invalidate();
            RaiseChanged();
        }

        private void RaiseChanged()
        {
            if (EventChanged != null) EventChanged(this);
        }
    }

    public class OrderBuilderField
    {
        public string OrderByName
        {
            get { return string.Format("{0}", Name); }            
        }
        public string Name = "";
        public string Caption = "";

        public OrderBuilderField(string Name, string Caption = "")
        {
            // An empty caption falls back to the field name, so the menu always has a label.
            if (Caption.Length == 0) Caption = Name;
            this.Name = Name;
            this.Caption = Caption;            
        }
    }
}
