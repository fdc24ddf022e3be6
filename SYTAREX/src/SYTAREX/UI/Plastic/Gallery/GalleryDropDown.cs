/*
 * Shows a GalleryList as a drop-down menu by wrapping it in a ToolStripControlHost, and passes
 * item, appearance and layout calls through to that list. When the list reports a click, the
 * drop-down closes and then raises its own ItemClicked. ResizeContents sets the list to ItemWidth
 * by the list's own height, capped at sytarexScreen.MinScreenHeight(), and copies the list's
 * region onto the drop-down. It runs on construction, whenever ItemWidth changes and on each
 * opening. Disposing the list also disposes the drop-down.
 */
#pragma warning disable 114
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
    public class GalleryDropDown : ToolStripDropDown
    {
        /// <summary>
        /// Raised after the drop-down has closed, with the sender and key passed on from the list.
        /// </summary>
        public event ItemClickedHandler ItemClicked;

        public GalleryList List = new GalleryList();
        private int _intItemWidth = 400;
        private ToolStripControlHost _host;

        public GalleryDropDown()
        {
            Init();
        }

        /// <summary>
        /// Init runs first, so the list is already wired before an optional handler is attached; a
        /// null handler is ignored.
        /// </summary>
        public GalleryDropDown(ItemClickedHandler ItemClicked)
        {
            Init();
            if ((ItemClicked != null))
            {
                this.ItemClicked += ItemClicked;
            }
        }

        private void Init()
        {
            List.BorderStyle = BorderStyle.FixedSingle;
            List.Size = new Size(400, 400);
            List.ItemClicked += ListItemClicked;
            this._host = new ToolStripControlHost(List);
            // Zero padding and margin keep the drop-down's size equal to the hosted list's size.
            this.Padding = this.Margin = _host.Padding = _host.Margin = Padding.Empty;
            this.ResizeContents();
            // After the list is disposed, the List field is null and this drop-down is disposed
            // with it.
            List.Disposed += (sender, e) => {List = null; this.Dispose(true);};
        }

        private void ListItemClicked(object Sender, string Key)
        {
            // Closing first means ItemClicked handlers run with the drop-down already hidden.
            this.Close();
            this.OnItemClicked(Sender, Key);
        }

        protected virtual void OnItemClicked(object Sender, string Key)
        {
            if (ItemClicked != null)
            {
                ItemClicked(Sender, Key);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<GalleryItem> Items
        {
            get { return this.List._colItems; }
        }

        /// <summary>
        /// Returns the first item whose key matches under a case-sensitive string.Compare, or null
        /// if none does.
        /// </summary>
        public GalleryItem Item(string Key)
        {
            foreach (GalleryItem i in List._colItems)
            {
                if (string.Compare(i.Key, Key) == 0) return i;
            }
            return null;
        }

        public bool AlternatingBackground
        {
            get { return List._blnAlternatingBackground; }
            set { List._blnAlternatingBackground = value; }
        }

        public int ItemWidth
        {
            get { return _intItemWidth; }
            set { _intItemWidth = value; this.ResizeContents(); }
        }

        public bool ShowScrollBar
        {
            get { return List.ShowScrollBar; }
            set { List.ShowScrollBar = value; }
        }

        public Size ImagePadding
        {
            get { return List.ImagePadding; }
            set { List.ImagePadding = value; }
        }

        public void ResizeContents()
        {
            // The host is taken out while the list is resized and added back afterwards, so the
            // drop-down lays out again at the new size.
            base.Items.Remove(_host);
            int height = List.ListHeight;

            // Height is capped at sytarexScreen.MinScreenHeight(); a longer list scrolls within
            // that height.
            if (height > sytarexScreen.MinScreenHeight())
            {
                height = sytarexScreen.MinScreenHeight();
            }

            // Equal minimum, maximum and size lock the list, for example to 400 by 700 when
            // ItemWidth is 400 and a 900-pixel list is capped at 700.
            List.MinimumSize = List.MaximumSize = List.Size = new Size(_intItemWidth, height);
            this.Size = List.Size;
            List.Location = Point.Empty;
            base.Items.Add(_host);
            UpdateRegion();
        }

        /// <summary>
        /// Disposes any old region before replacing it, and clones the list's region so each
        /// control owns its own copy; with no list region, the drop-down keeps none.
        /// </summary>
        protected void UpdateRegion()
        {
            if ((this.Region != null))
            {
                Region.Dispose();
                Region = null;
            }
            if ((this.List.Region != null))
            {
                Region = List.Region.Clone();
            }
        }

        public void LayoutList()
        {
            List.LayoutList();
        }

        public void ClearItems()
        {
            List.Clear();
        }

        public GalleryItem AddItem(string Key, string Caption, string Descrtiption, Image Image = null, bool Active = true)
        {
            return List.AddItem(Key, Caption, Descrtiption, Image, Active, null);
        }

        public void AddItem(GalleryItem item)
        {
            List.AddItem(item);
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            base.OnOpening(e);
            // Resizing on each opening picks up items added or cleared since the last time it was
            // shown.
            ResizeContents();
       }
    }
}
