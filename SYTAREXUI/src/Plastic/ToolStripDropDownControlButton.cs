/*
 * Tool strip drop-down button whose drop-down is a Popup wrapping any given control, set up by
 * every constructor through Init.
 */
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Plastic {

	public class ToolStripDropDownControlButton : ToolStripDropDownButton {
		private Popup _popup;

		public ToolStripDropDownControlButton(string text, Control content) : base(text, null, (System.EventHandler)null) { Init(content); }
		public ToolStripDropDownControlButton(Image image, Control content) : base(null, image, (System.EventHandler)null) { Init(content); }
		public ToolStripDropDownControlButton(string text, Image image, Control content) : base(text, image, (System.EventHandler)null) { Init(content); }
		/// <summary>
		/// A three-argument call with text, image and content binds to the overload above, because
		/// C# prefers the candidate that needs no default argument.
		/// </summary>
		public ToolStripDropDownControlButton(string text, Image image, Control content, System.EventHandler onClick = null) : base(text, image, onClick) { Init(content); }


		private void Init(Control content) {
			_popup = new Popup(content);
			DropDown = _popup;
		}
	}

}
