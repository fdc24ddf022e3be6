/*
 * Provides two combo-style controls, an item list control and the item type it draws.
 * DropDownListView paints a combo face and, when clicked, shows a Popup holding a checkbox
 * ListView. Its Value is the comma-joined text of the checked items: Value is pushed into the list
 * before each open and rebuilt from the list on every check change. GalleryCombo shows the Caption
 * of a selected GalleryItem and opens a GalleryDropDown, whose ItemClicked event replaces the
 * selection and raises Changed. GalleryList stacks GalleryItems top to bottom in each item's
 * Client rectangle, scrolls them with a VScrollBar, tracks the hovered item from mouse moves and
 * reports clicks, while each GalleryItem measures its own height and paints itself at the offset
 * the list passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

using SYTAREX.Services;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Plastic
{
    namespace Gallery
    {
        /// <summary>
        /// Single-line combo face whose drop-down is a checkbox ListView; the face shows Value, the
        /// comma-joined texts of the checked items, trimmed with an ellipsis.
        /// </summary>
        [Designer(typeof(GalleryComboDesigner))]
        public class DropDownListView : UserControl
        {
            /// <summary>
            /// When true a click no longer opens the drop-down, but a click while it is open still
            /// closes it.
            /// </summary>
            public bool ReadOnly;

            /// <summary>
            /// True between mouse down and up; it changes the painting only while the pointer is
            /// also over the control.
            /// </summary>
            private bool _blnMouseDown;
            /// <summary>
            /// Set when the pointer enters anywhere in the control, not just the button strip at
            /// the right.
            /// </summary>
            private bool _blnMouseOverButton;

            /// <summary>
            /// Height in pixels given to the ListView each time the drop-down opens; the width
            /// always follows the control's width.
            /// </summary>
            private int _dropDownHeight = 400;

            /// <summary>
            /// Created on the first open and reused afterwards; null until then, which Dispose and
            /// OnClick both check.
            /// </summary>
            private Popup _dropDown;

            /// <summary>
            /// Owned by this control and disposed with it; while the drop-down is shown its checked
            /// items are the source of Value.
            /// </summary>
            private ListView _listView;

            /// <summary>
            /// Starts empty, so nothing is checked on the first open.
            /// </summary>
            private string _value = "";

            public DropDownListView()
            {
                // ResizeRedraw is needed because the button and middle strip positions depend on
                // Width; double buffering keeps the full repaint from flickering.
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                InitializeComponent();

                this._listView = new ListView();
                this._listView.View = View.List;
                this._listView.CheckBoxes = true;
                // Every check or uncheck rewrites Value at once, so Value is current even while
                // the drop-down is still open.
                this._listView.ItemChecked += new ItemCheckedEventHandler(this.ListItemChecked);
            }

            private void ListItemChecked(object sender, ItemCheckedEventArgs e)
            {
                ListToValue();
                Invalidate();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                this._listView.ItemChecked -= new ItemCheckedEventHandler(this.ListItemChecked);
                // Only explicit disposal releases the owned popup and ListView; the popup may
                // still be null if the list was never opened.
                if (disposing)
                {
                    if (_dropDown != null) _dropDown.Dispose();
                    _listView.Dispose();
                }
            }

            private void InitializeComponent()
            {
                this.SuspendLayout();
                this.AutoScaleMode = AutoScaleMode.None;
                this.BackColor = SystemColors.Window;
                this.Cursor = Cursors.Arrow;
                this.MaximumSize = new Size(2000, 21);
                this.MinimumSize = new Size(21, 21);
                this.Name = "DropDownListView";
                this.Size = new Size(392, 21);
                this.ResumeLayout(false);
            }


            /// <summary>
            /// Read in ShowDropDown, so a change takes effect the next time the list opens.
            /// </summary>
            public int DropDownHeight
            {
                get { return _dropDownHeight; }
                set { _dropDownHeight = value; }
            }

            /// <summary>
            /// Hidden from the property grid; callers use it to reach the inner ListView's items
            /// directly.
            /// </summary>
            [Browsable(false)]
            public ListView List
            {
                get { return _listView; }
            }

            /// <summary>
            /// Setting it only repaints the face; the check boxes are brought in line on the next
            /// open, in ValueToList.
            /// </summary>
            public string Value
            {
                get { return _value; }
                set
                {
                    _value = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Appends an item with this text; whether it is checked is decided from Value when the
            /// list next opens.
            /// </summary>
            public void Add(string text)
            {
                List.Items.Add(text);
            }

            /// <summary>
            /// Joins the checked texts in list order. Example: items A, B, C with A and C checked
            /// give "A,C"; with none checked Value becomes an empty string.
            /// </summary>
            private void ListToValue()
            {
                List<string> arryVals = new List<string>();
                foreach (ListViewItem item in _listView.Items)
                {
                    if (item.Checked) arryVals.Add(item.Text);
                }
                this.Value = String.Join(",", arryVals);
            }

            /// <summary>
            /// Splits Value on commas, drops empty pieces, and checks exactly the items whose text
            /// is among them. Example: "A,,C" yields A and C; an empty Value unchecks every item;
            /// items sharing a text are checked or unchecked together.
            /// </summary>
            private void ValueToList()
            {
                List<string> arryVals = new List<string>(
                    this.Value.Split(new char[] { ',' }, 
                    System.StringSplitOptions.RemoveEmptyEntries));
                foreach (ListViewItem item in _listView.Items)
                {
                    item.Checked = arryVals.Contains(item.Text);
                }
            }

            private void ShowDropDown()
            {
                // Matches the list to the control's current width, since the control may have been
                // resized since the last open.
                _listView.Size = new Size(this.Width, _dropDownHeight);

                if (_dropDown == null) _dropDown = new Popup(_listView);

                // Must run before Show so the list opens with the selections held in Value.
                ValueToList();

                // Opens directly below the control, aligned to its left edge.
                _dropDown.Show(this, 0, this.Height);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Y picks a 21-pixel-high row of the ComboButtonBackground image: 0 normal, 21
                // hovered, 42 hovered and pressed, 63 disabled. Pressing without hovering keeps
                // row 0.
                int Y = 0;
                if (this.Enabled)
                {
                    if (_blnMouseOverButton)
                    {
                        Y = 21;
                        if (_blnMouseDown) Y = 42;
                    }
                }
                else
                {
                    Y = 63;
                }
                // Three slices come from the chosen row: a 3-pixel left cap drawn at x 0, a
                // 15-pixel button taken from x 21 drawn at the right edge, and a 2-pixel strip
                // from x 6 stretched across the middle. For Width 392 the middle spans x 3 to 377
                // and the button x 377 to 392.
                e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground,
                    0, 0, new Rectangle(0, Y, 3, 21), GraphicsUnit.Pixel);

                e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground, Width - 15, 0, new Rectangle(21, Y, 15, 21), GraphicsUnit.Pixel);

                e.Graphics.DrawImage(
                    Properties.Resources.ComboButtonBackground,
                    new Rectangle(3, 0, Width - 18, 21), new Rectangle(6, Y, 2, 21), GraphicsUnit.Pixel);

                // The text box is the client area shrunk by 2 on every side, then made 4 narrower:
                // for 392 by 21 it is (2, 2, 384, 17).
                Rectangle rectText = this.ClientRectangle;
                rectText.Inflate(-2, -2);
                rectText.Width -= 4;

                using (StringFormat strf = new StringFormat())
                {
                    // A long Value ends in an ellipsis instead of wrapping.
                    strf.Trimming = StringTrimming.EllipsisCharacter;

                    e.Graphics.DrawString(_value, Font, Brushes.Black, rectText, strf);
                }
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);

                // Hover and press state only select the image row in OnPaint, so each change just
                // invalidates.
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
                this.Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

                _blnMouseDown = false;
                this.Invalidate();
            }

            /// <summary>
            /// Acts as a toggle: a click while the drop-down is visible closes it and stops.
            /// base.OnClick is not called, so the Click event is not raised from here.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                if (_dropDown != null && _dropDown.Visible)
                {
                    _dropDown.Close();
                    return;
                }
                // ReadOnly is tested only after the close branch, so it blocks opening but not
                // closing.
                if (ReadOnly) return;
                ShowDropDown();
            }
        }

        /// <summary>
        /// Combo face that shows the selected GalleryItem's Caption and opens a GalleryDropDown of
        /// items; an item click there replaces SelectedItem and raises Changed.
        /// </summary>
        [Designer(typeof(GalleryComboDesigner))]
        public class GalleryCombo : UserControl
        {
            public bool ReadOnly;

            /// <summary>
            /// Raised after a drop-down item click has updated the selection and repainted; setting
            /// SelectedItem or SelectedKey in code does not raise it.
            /// </summary>
            public event SimpleEventHandler Changed;

            /// <summary>
            /// Starts as an empty item, so SelectedKey reads its empty key and the face paints an
            /// empty caption until something is chosen.
            /// </summary>
            private GalleryItem _selectedItem = new GalleryItem();

            private bool _blnMouseDown;
            private bool _blnMouseOverButton;

            /// <summary>
            /// Created in the constructor and owned by this control; unhooked and disposed in
            /// Dispose.
            /// </summary>
            internal GalleryDropDown _dropDown;

            public GalleryCombo()
            {
                SetStyle(ControlStyles.UserPaint |
                    ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                InitializeComponent();

                this._dropDown = new GalleryDropDown();
                this._dropDown.ItemClicked += new ItemClickedHandler(this.GalleryItemClicked);
            }

            /// <summary>
            /// The selection is replaced through the drop-down's key lookup, then the subclass hook
            /// runs, the face repaints and listeners are notified, so Changed handlers already see
            /// the new SelectedItem.
            /// </summary>
            void GalleryItemClicked(object sender, string Key)
            {
                _selectedItem = _dropDown.Item(Key);
                this.OnGalleryItemChanged(Key);
                Invalidate();
                if (Changed != null) Changed(this);
            }

            /// <summary>
            /// Subclass hook called with the clicked key before Changed is raised.
            /// </summary>
            protected virtual void OnGalleryItemChanged(string Key)
            {
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The handler is removed before the drop-down is disposed, and the base
                    // dispose runs last.
                    this._dropDown.ItemClicked -= new ItemClickedHandler(this.GalleryItemClicked);
                    this._dropDown.Dispose();
                }
                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                this.SuspendLayout();
                this.AutoScaleMode = AutoScaleMode.None;
                this.BackColor = SystemColors.Window;
                this.Cursor = Cursors.Arrow;
                this.MaximumSize = new Size(2000, 21);
                this.MinimumSize = new Size(21, 21);
                this.Name = "GalleryCombo";
                this.Size = new Size(150, 21);
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Passes straight through to the drop-down; ShowDropDown can also switch it on by
            /// itself.
            /// </summary>
            public bool ShowScrollBar
            {
                get { return _dropDown.ShowScrollBar; }
                set { _dropDown.ShowScrollBar = value; }
            }

            public GalleryItem SelectedItem
            {
                get { return _selectedItem; }
                set
                {
                    _selectedItem = value;
                    Invalidate();
                }
            }

            /// <summary>
            /// The getter returns an empty string when the selection is null; the setter looks the
            /// key up through the drop-down and does not raise Changed.
            /// </summary>
            public string SelectedKey
            {
                get
                {
                    if (_selectedItem == null) return "";
                    return _selectedItem.Key;
                }
                set
                {
                    _selectedItem = _dropDown.Item(value);
                    this.Invalidate();
                }
            }

            private void ShowDropDown()
            {
                // BeforeDropDown runs first so a subclass can fill or change the items before the
                // heights are checked.
                BeforeDropDown();
                Screen s = sytarexScreen.GetControlScreen(this);
                // Caps the list at the height of the screen the control is on, then turns the
                // scroll bar on when the items need more than that; nothing here turns it off, so
                // it stays on for later opens.
                if (_dropDown.List.Height > s.Bounds.Height)
                    _dropDown.List.Height = s.Bounds.Height;
                if (_dropDown.List.ListHeight > _dropDown.List.Height)
                    _dropDown.ShowScrollBar = true;
                _dropDown.Show(this, 0, this.Height);
            }

            /// <summary>
            /// Adds to the drop-down's items with no tag and no per-item click handler, and returns
            /// the new item for further setup.
            /// </summary>
            public GalleryItem AddItem(string Key, string Caption, string Description, Image Image = null, bool Active = true)
            {
                return _dropDown.AddItem(Key, Caption, Description, Image, Active, null);
            }

            /// <summary>
            /// Subclass hook run at the start of each open.
            /// </summary>
            protected virtual void BeforeDropDown()
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                int Y = 0;
                if (this.Enabled)
                {
                    if (_blnMouseOverButton)
                    {
                        Y = 21;
                        if (_blnMouseDown) Y = 42;
                    }
                }
                else
                {
                    Y = 63;
                }
                e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground,
                    0, 0, new Rectangle(0, Y, 3, 21), GraphicsUnit.Pixel);

                e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground, Width - 15, 0, new Rectangle(21, Y, 15, 21), GraphicsUnit.Pixel);

                e.Graphics.DrawImage(
                   Properties.Resources.ComboButtonBackground,
                   new Rectangle(3, 0, Width - 18, 21), new Rectangle(6, Y, 2, 21), GraphicsUnit.Pixel);

                Rectangle rectText = this.ClientRectangle;
                // The text box is the client area shrunk by 2 across and 4 down: for 150 by 21 it
                // is (2, 4, 146, 13); the caption is drawn without trimming.
                rectText.Inflate(-2, -4);

                // A null selection leaves the face with no text.
                if (_selectedItem != null)
                    e.Graphics.DrawString(_selectedItem.Caption, Font, Brushes.Black, rectText);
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
                this.Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

                _blnMouseDown = false;
                this.Invalidate();
            }

            protected override void OnClick(EventArgs e)
            {
                // Unlike DropDownListView there is no toggle: every click not blocked by ReadOnly
                // shows the drop-down.
                if (ReadOnly) return;
                ShowDropDown();
            }
        }


        class GalleryComboDesigner : ControlDesigner
        {
            public override IList SnapLines
            {
                get
                {
                    IList snapLines = base.SnapLines;
                    SnapLine l = new SnapLine(SnapLineType.Baseline, 15);
                    snapLines.Add(l);
                    return snapLines;
                }
            }
        }

        /// <summary>
        /// One gallery entry: key, bold caption, optional description and image, plus the layout
        /// rectangle Client that the owning list fills in. Its height is derived, not set:
        /// SetHeight reruns whenever Image, ImagePad or Width changes. Dispose disposes the image
        /// it currently holds.
        /// </summary>
        public class GalleryItem : IDisposable
        {
            private string _strKey = "";
            private string _strCaption = "";
            private string _strDesciption = "";

            private Size _sizeImagePad = new Size(0, 0);

            private object _tag = null;

            private bool _blnActive = true;

            private Image _imgImage = null;

            /// <summary>
            /// X and Y are placed by GalleryList.LayoutItems in unscrolled list coordinates; Width
            /// is the wrap width used for measuring and Height comes from SetHeight.
            /// </summary>
            internal Rectangle Client = new Rectangle(0, 0, 32, 32);

            /// <summary>
            /// When set, a list click on this item calls it instead of raising the list's
            /// ItemClicked event.
            /// </summary>
            internal EventHandler OnClick;

            private Color _BackColor = Color.White;

            public GalleryItem()
            {
                
            }

            /// <summary>
            /// Caption and description are assigned before Image because the Image setter measures
            /// them in SetHeight. At that point ImagePad is zero and Width is 32, so the height
            /// stays provisional until a list lays the item out.
            /// </summary>
            public GalleryItem(string Key, string Caption, string Descrtiption, Image Image = null, bool Active = true, object Tag = null, EventHandler OnClick = null)
            {
                this._strKey = Key;
                this._strCaption = Caption;
                this._strDesciption = Descrtiption;
                this.Image = Image;
                this._BackColor = this.BackColor;

                this._blnActive = Active;
                this._tag = Tag;
                this.OnClick = OnClick;
            }

            public object Tag
            {
                get { return _tag; }
                set { _tag = value; }
            }

            public Image Image
            {
                get { return _imgImage; }
                set
                {
                    _imgImage = value;
                    this.SetHeight();
                }
            }

            public string Caption
            {
                get { return _strCaption; }
                set { _strCaption = value; }
            }

            public string Desciption
            {
                get { return _strDesciption; }
                set { _strDesciption = value; }
            }

            public Size ImagePad
            {
                get { return _sizeImagePad; }
                set
                {
                    _sizeImagePad = value;
                    this.SetHeight();
                }
            }

            public string Key
            {
                get { return _strKey; }
                set { _strKey = value; }
            }

            /// <summary>
            /// A new width moves where text wraps, so the height is remeasured.
            /// </summary>
            public int Width
            {
                get { return Client.Width; }
                set
                {
                    Client.Width = value;
                    this.SetHeight();
                }
            }

            public Color BackColor
            {
                get { return _BackColor; }
                set
                {
                    _BackColor = value;
                }
            }

            /// <summary>
            /// Height is the larger of the image height plus top and bottom padding and the
            /// measured caption plus description plus 6. Example: a 32-pixel image with ImagePad 3
            /// gives h1 = 38; if caption and description each measure 13, h2 = 32, so Height is 38.
            /// </summary>
            internal void SetHeight()
            {
                int h1 = 0;
                int h2 = 0;

                if (_imgImage != null) h1 = _imgImage.Height + _sizeImagePad.Height * 2;

                // These fonts match the ones Paint uses, so measured heights fit the drawn text;
                // the bold one is named light.
                using (Font strong = new Font("Tahoma", 8f))
                {
                    using (Font light = new Font(strong, FontStyle.Bold))
                    {
                        // A temporary Label supplies a Graphics for measuring, since the item is
                        // not a control; both are disposed below.
                        Label lbl = new Label();
                        Graphics g = lbl.CreateGraphics();
                        SizeF sizeCaption = g.MeasureString(_strCaption, light, Client.Width);
                        SizeF sizeDesc;

                        // With an image the description wraps in the width left beside it: Width
                        // minus both paddings, the image width and 4. For width 270, pad 3 and a
                        // 32-pixel image that is 228.
                        if (_imgImage != null)
                            sizeDesc = g.MeasureString(_strDesciption, strong,
                                Client.Width - _sizeImagePad.Width * 2 - _imgImage.Width - 4);
                        else
                            sizeDesc = g.MeasureString(_strDesciption, strong, Client.Width);

                        // Fractional heights are summed, truncated, then given 6 pixels of margin.
                        h2 = (int)(sizeCaption.Height + sizeDesc.Height) + 6;
                        g.Dispose();
                        lbl.Dispose();
                    }
                }
                Client.Height = h2 > h1 ? h2 : h1;
            }

            /// <summary>
            /// Draws at Client.Y plus OffsetY, which the list passes as the negative scroll value,
            /// so item coordinates stay fixed while the view moves.
            /// </summary>
            public void Paint(PaintEventArgs e, bool MouseOver, bool MouseDown, Color BackColor, Color SeperatorColor, 
                bool Selected, bool ShowSelectionHilight, int OffsetY)
            {
                Rectangle rect = new Rectangle(0, Client.Y + OffsetY, Client.Width, Client.Height);
                Brush brush = Brushes.Black;
              
                // Hover styling wins over selection and needs the item to be active and
                // highlighting enabled; an inactive hovered item falls through to the selected or
                // plain background.
                if ((MouseOver && _blnActive) & ShowSelectionHilight)
                {
                    if (MouseDown)
                        PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, rect, Plastic.PlasticGradientRenderer.ColorsPressed, ButtonBorders.Full);
                    else
                        PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, rect, Plastic.PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
                }
                else if (Selected)
                {
                    // Selected items get a solid fill, with white text drawn over it.
                    e.Graphics.FillRectangle(Brushes.RoyalBlue, rect);
                    brush = Brushes.White;
                }
                else
                {
                    using (SolidBrush backBrush = new SolidBrush(BackColor))
                        e.Graphics.FillRectangle(backBrush, rect);
                }

                // x is the text indent: image width plus padding on both sides, or 0 without an
                // image.
                int x = 0;
                if (_imgImage != null)
                {
                    e.Graphics.DrawImage(_imgImage, rect.X + _sizeImagePad.Width, rect.Y + _sizeImagePad.Height);
                    x = _imgImage.Width + _sizeImagePad.Width * 2;
                }

                using (Font strong = new Font("Tahoma", 8f))
                {
                    using (Font light = new Font(strong, FontStyle.Bold))
                    {
                        SizeF sizeCaption = e.Graphics.MeasureString(_strCaption, light, rect.Width);
                        // The description is drawn only when there is a caption, in a box that
                        // starts below the caption's measured height and is 4 pixels narrower than
                        // the space beside the image.
                        if (_strCaption.Length > 0)
                        {
                            e.Graphics.DrawString(_strCaption, light, brush, rect.X + x, rect.Y + 2);
                            if (_strDesciption.Length > 0)
                            {
                                Rectangle rectDesc = new Rectangle(rect.X + x, rect.Y + 2, rect.Width - x - 4, rect.Height - 4);
                                rectDesc.Y += (int)sizeCaption.Height;
                                rectDesc.Height -= (int)sizeCaption.Height;
                                e.Graphics.DrawString(_strDesciption, strong, brush, rectDesc);
                            }
                        }
                    }
                }

                // Color.Empty means no separator; otherwise a line runs along the item's bottom
                // pixel row.
                if (SeperatorColor != Color.Empty)
                    using (Pen pen = new Pen(SeperatorColor))
                        e.Graphics.DrawLine(pen, rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            }

            /// <summary>
            /// Disposes the current image; an image replaced earlier through the setter is not
            /// disposed here.
            /// </summary>
            public void Dispose()
            {
                if (_imgImage != null) _imgImage.Dispose();
            }
        }

        /// <summary>
        /// Owner-drawn vertical list of GalleryItems with an optional right-docked scroll bar.
        /// LayoutItems stacks the items and sums their heights, LayoutList configures the scroll
        /// bar from that sum, and OnPaint draws each item shifted up by the scroll value. Mouse
        /// moves track the hovered item, which clicks select and report.
        /// </summary>
        public class GalleryList : UserControl
        {
            /// <summary>
            /// The item under the pointer, not the chosen one; it drives hover and press painting
            /// and is the item OnClick acts on.
            /// </summary>
            private GalleryItem _itemSelected = null;

            private Size _sizeImagePad = new Size(3, 3);

            private Color _colorAlternateRow = Color.WhiteSmoke;
            private Color _colorSeperator = Color.Empty;
            private bool _blnMouseDown = false;
            internal bool _blnAlternatingBackground = false;
            /// <summary>
            /// Parity flag reset at the start of each paint, so row colors always start again from
            /// the first item.
            /// </summary>
            private bool _blnBackColorOdd = false;
            private bool _blnAllowSelection = false;
            private bool _blnShowScrollBar = false;

            private bool _blnShowSelectionHilight = true;
            /// <summary>
            /// The chosen item, set by clicks only when AllowSelection is true, or through the
            /// SelectedItem setter.
            /// </summary>
            private GalleryItem _selectedItem = null;

            private VScrollBar scrollBar;
            /// <summary>
            /// Total stacked height of all items plus 2, valid after LayoutItems has run.
            /// </summary>
            private int _intListHeight;

            public event ItemClickedHandler ItemClicked;

            public event SimpleEventHandler SelectionChanged;

            /// <summary>
            /// Items added straight to this collection get no position until LayoutItems runs.
            /// </summary>
            internal System.Collections.ObjectModel.Collection<GalleryItem> _colItems =
                new System.Collections.ObjectModel.Collection<GalleryItem>();

            public GalleryList()
            {
                SetStyle(ControlStyles.ResizeRedraw |
                    ControlStyles.SupportsTransparentBackColor |
                    ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                InitializeComponent();
            }

            private void InitializeComponent()
            {
                this.scrollBar = new System.Windows.Forms.VScrollBar();
                this.SuspendLayout();
                this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
                this.scrollBar.Location = new System.Drawing.Point(270, 0);
                this.scrollBar.Name = "scrollBar";
                this.scrollBar.Size = new System.Drawing.Size(17, 164);
                this.scrollBar.TabIndex = 0;
                this.scrollBar.Visible = false;
                this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
                this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
                this.Controls.Add(this.scrollBar);
                this.Name = "GalleryList";
                this.Size = new System.Drawing.Size(287, 164);
                this.ResumeLayout(false);
            }

            [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
            public System.Collections.ObjectModel.Collection<GalleryItem> Items
            {
                get { return _colItems; }
            }

            public Size ImagePadding
            {
                get { return _sizeImagePad; }
                set
                {
                    _sizeImagePad = value;
                    this.LayoutList();
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Returns 32 for an empty list; otherwise lays out every item again to get the current
            /// total, so reading it moves items as a side effect.
            /// </summary>
            public int ListHeight
            {
                get
                {
                    if (_colItems.Count == 0) return 32;
                    this.LayoutItems();
                    return _intListHeight;
                }
            }

            public Color AlternateRowColor
            {
                get { return _colorAlternateRow; }
                set { _colorAlternateRow = value; }
            }

            public Color SeperatorColor
            {
                get { return _colorSeperator; }
                set { _colorSeperator = value; }
            }

            public bool AllowSelection
            {
                get { return _blnAllowSelection; }
                set { _blnAllowSelection = value; }
            }

            public GalleryItem SelectedItem
            {
                get { return _selectedItem; }
                set { _selectedItem = value; }
            }

            public bool ShowSelectionHilight
            {
                get { return _blnShowSelectionHilight; }
                set { _blnShowSelectionHilight = value; }
            }

            public bool ShowScrollBar
            {
                get { return _blnShowScrollBar; }
                set
                {
                    _blnShowScrollBar = value;
                    this.LayoutList();
                }
            }

            /// <summary>
            /// Removes the items without disposing them and without laying out or repainting.
            /// </summary>
            public void Clear()
            {
                _selectedItem = null;
                this.Items.Clear();
            }

            /// <summary>
            /// Appends without laying out; the item keeps its provisional size and position until
            /// LayoutList, LayoutItems, ListHeight or a resize runs.
            /// </summary>
            public GalleryItem AddItem(string Key, string Caption, string Descrtiption, Image Image, bool Active = true, object Tag = null, EventHandler OnClick = null)
            {
                GalleryItem i = new GalleryItem(
                            Key, Caption, Descrtiption, Image, Active, Tag, OnClick);
                _colItems.Add(i);
                return i;
            }

            public void AddItem(GalleryItem item)
            {
                _colItems.Add(item);
            }

            /// <summary>
            /// With no items it only sets the scroll bar's visibility and returns without
            /// repainting. Otherwise it lays the items out, then enables the scroll bar only when
            /// the content is taller than the client area.
            /// </summary>
            public void LayoutList()
            {
                if (_colItems.Count == 0)
                {
                    this.scrollBar.Visible = _blnShowScrollBar;
                    return;
                }
                this.LayoutItems();

                if (_blnShowScrollBar)
                {
                    this.scrollBar.Visible = true;
                    if (_intListHeight > this.ClientSize.Height)
                    {
                        this.scrollBar.Enabled = true;
                        // Maximum is the content height and LargeChange the control height, so the
                        // user can scroll up to Maximum minus LargeChange plus 1. Example: content
                        // 500 and height 164 allow values up to 337, showing rows 337 to 500.
                        this.scrollBar.Maximum = _intListHeight;
                        this.scrollBar.LargeChange = this.Height;
                        this.scrollBar.SmallChange = 32;
                    }
                    else
                    {
                        this.scrollBar.Enabled = false;
                        // The content fits, so scrolling is reset to the top; otherwise the items
                        // would stay drawn shifted.
                        this.scrollBar.Value = 0;
                    }
                }
                else
                {
                    this.scrollBar.Visible = false;
                }

                Invalidate();
            }

            internal void LayoutItems()
            {
                // Each item's Y is the sum of the heights above it. Example: heights 38, 38, 20
                // give Y 0, 38, 76 and a list height of 98 after the trailing 2.
                int intWidth = this.ClientSize.Width;
                this._intListHeight = 0;
                foreach (GalleryItem i in _colItems)
                {
                    i.Client.X = 0;
                    i.Client.Y = _intListHeight;
                    // The scroll bar's width is reserved whenever it is shown, even when disabled,
                    // so item text does not run under it.
                    i.Width = _blnShowScrollBar ? intWidth - this.scrollBar.Width : intWidth;
                    // Setting Width and ImagePad each remeasure the item; its height is read only
                    // after both are applied.
                    i.ImagePad = _sizeImagePad;
                    _intListHeight += i.Client.Height;
                }

                _intListHeight += 2;
            }

            /// <summary>
            /// Client width sets wrap widths and so item heights, which is why every resize lays
            /// the list out again.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                this.LayoutList();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Color backColor = Color.White;
                _blnBackColorOdd = false;
                // The whole client area is cleared first, so space below the last item stays
                // white.
                e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
                foreach (GalleryItem i in _colItems)
                {
                    // With alternating on, the first item is white and every second one uses
                    // AlternateRowColor; with it off every item is white.
                    if (_blnAlternatingBackground)
                    {
                        _blnBackColorOdd = !_blnBackColorOdd;
                        if (_blnBackColorOdd)
                        {
                            backColor = Color.White;
                        }
                        else
                        {
                            backColor = _colorAlternateRow;
                        }
                    }

                    // MouseOver is true only for the hovered item; the last argument is the
                    // negative scroll value.
                    i.Paint(e, (i == _itemSelected), _blnMouseDown, backColor, _colorSeperator, (_selectedItem == i), _blnShowSelectionHilight, -this.scrollBar.Value);
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                // The early exit adds the scroll offset to the mouse position before comparing
                // with Client. The loop below subtracts the scroll offset.
                if (_itemSelected != null && _itemSelected.Client.Contains(e.X, e.Y + this.scrollBar.Value))
                    return;

                // The hit rectangle spans the full control width, scroll bar included; items are
                // tested top to bottom and the first match wins.
                Rectangle rect = new Rectangle(0, 0, Width, 32);

                foreach (GalleryItem i in _colItems)
                {
                    rect.Y = i.Client.Y - this.scrollBar.Value;
                    rect.Height = i.Client.Height;
                    if (rect.Contains(e.Location))
                    {
                        _itemSelected = i;
                        Invalidate();
                        return;
                    }
                }

                // Repaints only if an item was hovered before, so moves over empty space do not
                // repaint.
                if (_itemSelected != null)
                {
                    _itemSelected = null;
                    Invalidate();
                }
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                _itemSelected = null;
                Invalidate();
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                _blnMouseDown = true;
                // Only the hovered item has a pressed look, so without one there is nothing to
                // repaint.
                if (_itemSelected != null) Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                _blnMouseDown = false;
                if (_itemSelected != null) Invalidate();
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                // With selection allowed, every click replaces the selection with the hovered
                // item, so a click on empty space clears it; SelectionChanged is raised even when
                // the item did not change.
                if (_blnAllowSelection)
                {
                    _selectedItem = _itemSelected;
                    if (this.SelectionChanged != null) this.SelectionChanged(this);
                    Invalidate();
                }

                // An item's own OnClick takes precedence; ItemClicked is raised only for items
                // without one, with the item as sender and its Key.
                if (_itemSelected != null)
                {
                    if (_itemSelected.OnClick != null) _itemSelected.OnClick(_itemSelected, null);
                    else if (ItemClicked != null) ItemClicked(_itemSelected, _itemSelected.Key);
                }
            }

            private void scrollBar_ValueChanged(object sender, EventArgs e)
            {

            }

            /// <summary>
            /// Painting reads scrollBar.Value directly, so a repaint is all a scroll needs.
            /// </summary>
            private void scrollBar_Scroll(object sender, ScrollEventArgs e)
            {
                this.Invalidate();
            }
        }
    }
}
