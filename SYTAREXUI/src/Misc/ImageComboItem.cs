using System.Drawing;

namespace SYTAREX.UI.Misc
{
    /// <summary>An ImageCombo entry: its text beside an Image or an ImageList index; Mark draws it bold.</summary>
    public class ImageComboItem
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string Text { get; set; }
        public Color ForeColor { get; set; } = Color.Transparent;
        public bool Mark { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
