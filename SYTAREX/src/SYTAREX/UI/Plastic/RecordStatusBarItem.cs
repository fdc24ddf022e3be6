/*
 * One entry of a RecordStatusBar: key, text, frame colour, optional image and a Region rectangle.
 * The bar reads the internal fields directly, writes Region in AddItem and on every paint, and
 * hit-tests against it. Changing Text, Color or Image does not repaint the bar.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Drawing;

namespace SYTAREX.UI.Plastic
{
    public class RecordStatusBarItem
    {
        /// <summary>
        /// Height is set when the item is added; X and Width are rewritten on each paint.
        /// </summary>
        internal Rectangle Region = new Rectangle();
        internal string _Key = null;
        internal string _Text = null;
        internal Color _Color;
        internal Image _Image = null;
        public RecordStatusBarItem(string Key, string Text, Color Color, Image Image)
        {
            _Key = Key;
            _Text = Text;
            _Color = Color;
            _Image = Image;
        }
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }
        public string Key
        {
            get
            {
                return _Key;
            }
        }
        public Color Color
        {
            get
            {
                return _Color;
            }
            set
            {
                _Color = value;
            }
        }
        public Image Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }
    }
}
