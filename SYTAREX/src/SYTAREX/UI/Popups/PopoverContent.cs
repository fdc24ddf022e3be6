using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    //Subclass this class to embed a control into the popover.
    public class PopoverContent : UserControl
    {
        //Popover containing this content
        protected internal Popover _Parent;

        //Return desired initial size of popover
        public virtual Size GetPopupSize(Popover Parent)
        {
            // Default keeps the popover's current size; override to request a different one.
            return Parent.Size;
        }

        //Set control height, called by popover
        public void SetHeight(int Height)
        {
            // Width stays at the current minimum width; height is pinned by setting both limits.
            this.MinimumSize = this.MaximumSize = new Size(this.MinimumSize.Width, Height);
            this.Size = new Size(this.Size.Width, Height);
        }

        public void SuspendBoundsCheck()
        {
            //Suspends bounds checking (mouse leave event)
            if (_Parent != null)
            {
                _Parent.SuspendBoundsCheck();
            }
        }

        public void ResumeBoundsCheck()
        {
            //Resumes bounds checking
            if (_Parent != null)
            {
                _Parent.ResumeBoundsCheck();
            }
        }

        //Closes containing popover
        public void ClosePopover()
        {
            if (_Parent != null)
            {
                _Parent.ClosePopover();
            }
        }

        //Additional bounds checking for mouse leave outside of dropdown because Popovers can have "holes".
        protected override void OnMouseLeave(EventArgs e)
        {
            // Bounds check skipped when not hosted or while bounds checking is suspended.
            if (this._Parent == null || !this._Parent.DoBoundsCheck)
            {
                base.OnMouseLeave(e);
                return;
            }
            // The mouse counts as gone only outside the drop-down inset by one pixel, so leaving
            // into a hole inside the popover keeps it open.
            if ((Cursor.Position.X < this._Parent._dropDown.Left + 1) || (Cursor.Position.X > this._Parent._dropDown.Right - 1) || (Cursor.Position.Y < this._Parent._dropDown.Top + 1) || (Cursor.Position.Y > this._Parent._dropDown.Bottom - 1))
            {
                this._Parent.PopoverOnLeave(e);
            }
            base.OnMouseLeave(e);
        }
    }
}
