/*
 * Menu bar that draws through the shared plastic renderer and uses a bold font picked from a fixed
 * list of families; the status strip reuses the same font method. WndProc acts on two flags. With
 * SuppressHighlighting on, mouse moves are dropped while the top-level form lacks focus. With
 * ClickThrough on, the click that activates an inactive window is handed on to the menu instead of
 * being discarded. The message numbers come from PlasticToolStrip.WinConst.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Dialogs;


namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\Renderer\\Resources\\ToolboxPlasticMenuStrip.png")]
    public class PlasticMenuStrip : MenuStrip
    {

        private bool suppressHighlighting = false;

        private bool clickThrough = true;

        /// <summary>CTor</summary>
        public PlasticMenuStrip()
        {
            //Apply renderer
            Renderer = new PlasticToolStripRenderer();
            Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        /// <summary> Set the best menu font.</summary>
        public void SetBestUnicodeFont()
        {
            Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        /// <summary>Dispose</summary>
        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first. Then each top-level item's image is detached before it is
            // disposed, so no item keeps a reference to a disposed image. Items inside drop-downs
            // are not visited.
            base.Dispose(disposing);
            if (disposing == true)
            {
                foreach (ToolStripItem Item in Items)
                {
                    Image img = Item.Image;
                    Item.Image = null;
                    if (img != null)
                        img.Dispose();
                    img = null;
                }
            }
        }

        /// <summary>
        /// Get the best menu font.
        /// </summary>
        /// <returns>Font to use for a menu.</returns>
        public static Font BestMenuUnicodeFont()
        {
            string[] aryFontNames = new string[] { "Calibri", "Segoe UI", "Arial Unicode MS", "Tahoma" };
            Font oFnt = null;
            for (int indx = 0; indx < aryFontNames.Length; indx++)
            {
                if (oFnt != null)
                    oFnt.Dispose();
                oFnt = new Font(aryFontNames[indx], 10, FontStyle.Bold);
                // A Font built for a family that is not installed gets a substituted family, so
                // its Name differs from the requested one. For example, if the first family is
                // missing and the second is present, the first Font reports another name, the loop
                // moves on, and the second Font matches and breaks. If none match, the last Font
                // built is returned.
                if (oFnt.Name == aryFontNames[indx])
                {
                    break;
                }
            }
            return (oFnt);
        }

        /// <summary>Click through on the first click or ignore?</summary>
        public bool ClickThrough
        {
            get { return clickThrough; }
            set { clickThrough = value; }
        }

        /// <summary>Suppress the highlighting if the form is not in focus?
        /// <para></para> This causes the problem that the click gets lost. 
        /// </summary>
        public bool SuppressHighlighting
        {
            get { return suppressHighlighting; }
            set { suppressHighlighting = value; }
        }

        /// <summary>Show button always</summary>
        public bool ShowButtonAlways
        {
            // The getter returns false, and the setter does nothing, when Renderer has been
            // replaced by a non-plastic renderer. A successful set repaints the strip.
            get { return Renderer is PlasticToolStripRenderer && (Renderer as PlasticToolStripRenderer).ShowButtonAlways; }
            set
            {
                if (Renderer is PlasticToolStripRenderer)
                {
                    (Renderer as PlasticToolStripRenderer).ShowButtonAlways = value;
                    Invalidate();
                }
            }
        }

        #region WndProc
        protected override void WndProc(ref Message m)
        {
            try
            {
                // Suppress highlighting if the form is not in focus?
                if (m.Msg == PlasticToolStrip.WinConst.WM_MOUSEMOVE && suppressHighlighting && !TopLevelControl.ContainsFocus)
                {
                    // Returning without calling base drops the mouse move entirely, so no hover
                    // highlight is drawn while another window holds focus.
                    return;
                }

                // The base call must come first because it fills m.Result for WM_MOUSEACTIVATE.
                // Only then can an activate-and-eat answer be changed to a plain activate, which
                // lets the activating click reach the item.
                base.WndProc(ref m);

                // Click through first click or ignore?
                if (m.Msg == PlasticToolStrip.WinConst.WM_MOUSEACTIVATE && clickThrough)
                {
                    // Click through
                    if (m.Result == (IntPtr)PlasticToolStrip.WinConst.MA_ACTIVATEANDEAT)
                        m.Result = (IntPtr)PlasticToolStrip.WinConst.MA_ACTIVATE;
                }
            }
            catch (Exception ex)
            {
                // Any exception from message handling is caught here and passed to
                // ErrorMessage.ShowException instead of leaving the window procedure.
                ErrorMessage.ShowException(ex, "", "support@vendor.example");
            }
        }
        #endregion
    }
}
