/*
 * Base for popup content that can close its own hosting Popup.
 */
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    public class PopupContentControl : Control
    {
        internal Popup _popup;
        
        public void ClosePopup()
        {
            _popup.Close();
        }
    }
}
