/*
 * General toolbar that draws through the plastic renderer, with a fixed 30-pixel height, a
 * regular-weight font picked from a fixed list and a hidden grip. Like PlasticMenuStrip, it
 * filters window messages in WndProc using the SuppressHighlighting and ClickThrough flags. It
 * also holds the WinConst message numbers that the menu strip uses. Renderer options are passed
 * straight to the renderer, followed by Invalidate so the new look is painted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SYTAREX.UI.Dialogs;

namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\Renderer\\Resources\\ToolboxPlasticToolStrip.png")]
    public class PlasticToolStrip : ToolStrip
    {
        /// <summary>
        /// Internal, so other code in the assembly can read the flag directly. The
        /// OverrideBackground property only stores and returns it and does not repaint.
        /// </summary>
        internal bool _OverrideBackground = false;
        private bool suppressHighlighting = false;

        private bool clickThrough = true;

        /// <summary>CTor</summary>
        public PlasticToolStrip()
		{
            //Apply renderer
            Renderer = new PlasticToolStripRenderer();
            // AutoSize is turned off before the height is set; with it on, the strip would size
            // itself and ignore the 30-pixel height. The current width is kept.
            AutoSize = false;
            Size = new System.Drawing.Size(Size.Width, 30);
            Font = BestToolbarUnicodeFont();
            GripStyle = ToolStripGripStyle.Hidden;
        }

        /// <summary> Set the best menu font.</summary>
        public void SetBestUnicodeFont()
        {
            this.Font = BestToolbarUnicodeFont();
        }
        /// <summary>The renderer style</summary>
        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return (Renderer as PlasticToolStripRenderer).OfficeRendererStyle; }
            set
            {
                // Any exception from the cast or from the renderer's setter is swallowed, and
                // Invalidate runs either way.
                try
                {
                    (Renderer as PlasticToolStripRenderer).OfficeRendererStyle = value;
                }
                catch { }
                Invalidate();
            }
        }

        /// <summary>
        /// Get the best unicode font capable of displaying some non standard characters.
        /// </summary>
        /// <returns>A font best suited for unicode display.</returns>
        public static Font BestToolbarUnicodeFont()
        {
            // Uses the same family list and search as BestMenuUnicodeFont, but at regular weight.
            // The first family whose created Font reports the requested name is used; otherwise
            // the last Font built is returned.
            string[] aryFontNames = new string[] { "Calibri", "Segoe UI", "Arial Unicode MS", "Tahoma" };
            Font oFnt = null;
            for (int indx = 0; indx < aryFontNames.Length; indx++)
            {
                if (oFnt != null) oFnt.Dispose();
                oFnt = new Font(aryFontNames[indx], 10);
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

        #region Dll Constant Declerations       
        /// <summary>Windows message constants</summary>
        public class WinConst
        {
            /// <summary>
            /// Numbers of the Win32 messages WM_MOUSEMOVE and WM_MOUSEACTIVATE, which both strips'
            /// WndProc methods compare against Message.Msg.
            /// </summary>
            public const uint WM_MOUSEMOVE = 0x0200;
            public const uint WM_MOUSEACTIVATE = 0x0021;
            /// <summary>
            /// Return codes for WM_MOUSEACTIVATE. ACTIVATEANDEAT activates the window and discards
            /// the click, ACTIVATE activates it and lets the click through, and the NOACTIVATE pair
            /// leave the window inactive.
            /// </summary>
            public const uint MA_ACTIVATE = 1;
            public const uint MA_ACTIVATEANDEAT = 2;
            public const uint MA_NOACTIVATE = 3;
            public const uint MA_NOACTIVATEANDEAT = 4;
        }
        #endregion

        /// <summary>Show drop buttons always</summary>
        public bool ShowDropButtonAlways
        {
            get { return Renderer is PlasticToolStripRenderer && (Renderer as PlasticToolStripRenderer)._blnShowDropButtons; }
            set
            {
                if (Renderer is PlasticToolStripRenderer)
                {
                    (Renderer as PlasticToolStripRenderer)._blnShowDropButtons = value;
                    Invalidate();
                }
            }
        }

        /// <summary>Overrides the default bg color with a transparent color.</summary>
        public bool OverrideBackground
        {
            get { return _OverrideBackground; }
            set { _OverrideBackground = value; }
        }
        #region WndProc
        protected override void WndProc(ref Message m)
        {
            try
            {
                //Suppress highlighting if the form is not in focus?
                if (m.Msg == WinConst.WM_MOUSEMOVE && suppressHighlighting && !TopLevelControl.ContainsFocus)
                {
                    // Dropping the mouse move means the item under the cursor is not highlighted
                    // while the form is out of focus.
                    return;
                }

                // Exceptions from the base handler are swallowed. The click-through check below
                // sits outside the try, so it still runs after a failure and acts on whatever
                // m.Result holds.
                base.WndProc(ref m);
            }
            catch (Exception) { }

            //Click through first click or ignore?
            if (m.Msg == WinConst.WM_MOUSEACTIVATE && clickThrough)
            {
                // Click through
                if (m.Result == (IntPtr)WinConst.MA_ACTIVATEANDEAT)
                    m.Result = (IntPtr)WinConst.MA_ACTIVATE;
            }
        }
        #endregion
    }
}
