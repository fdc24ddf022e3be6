using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A re-usable user control that has a property linking to a Popup and
    /// provides a method to require the Popup close.
    /// </summary>
    public class PopupContentUserControl : UserControl
    {
        internal Popup _popup;

        /// <summary>
        /// Requires _popup to have been set by the hosting popup.
        /// </summary>
        public void ClosePopup() { _popup.Close(); }
    }
}
