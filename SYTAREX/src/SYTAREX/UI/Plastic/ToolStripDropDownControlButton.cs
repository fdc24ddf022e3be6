/*
 * A drop-down toolbar button whose drop-down is a Popup hosting any given control; every
 * constructor passes the content to Init, which wraps it and installs the popup as DropDown.
 */
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using System.Drawing;
using System;
using System.Drawing.Design;

namespace SYTAREX.UI.Plastic
{
    public class ToolStripDropDownControlButton : ToolStripDropDownButton
    {
        private Popup _popup = null;
        public ToolStripDropDownControlButton(string text, Control content)
            : base(text, null, (EventHandler)null)
        {
            Init(content);
        }
        public ToolStripDropDownControlButton(Image image, Control content)
            : base(null, image, (EventHandler)null)
        {
            Init(content);
        }
        public ToolStripDropDownControlButton(string text, Image image, Control content)
            : base(text, image, (EventHandler)null)
        {
            Init(content);
        }
        /// <summary>
        /// A call with text, image and content binds to the overload above, because C# prefers the
        /// candidate without an optional parameter.
        /// </summary>
        public ToolStripDropDownControlButton(string text, Image image, Control content, EventHandler onClick = null)
            : base(text,image,onClick)
        {
            Init(content);
        }
        private void Init(Control content)
        {
            _popup = new Popup(content);
            this.DropDown = _popup;
        }
    }
}
