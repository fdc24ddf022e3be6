/*
 * Gives plain controls and user controls used as pop-up content a ClosePopup call that closes the
 * Popup they are attached to; when none is set, the call does nothing.
 */
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    public class PopupContentControl : Control
    {
        internal Popup _popup;

        public void ClosePopup()
        {
            if (_popup != null)
            {
                _popup.Close();
            }
        }
    }

    public class PopupContentUserControl : UserControl
    {
        internal Popup _popup;

        public void ClosePopup()
        {
            if (_popup != null)
            {
                _popup.Close();
            }
        }
    }
}
