using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// TreeView that, when DrawMode is owner drawn, paints the selected node in HilightBackground
    /// and HilightText, check boxes with GlyphChecked and GlyphUnChecked, and node images from
    /// ITreeImageNode or the ImageList. Selecting is true from BeforeSelect until AfterSelect has
    /// run; a caller may clear it.
    /// </summary>
    public class GraphiteTree : TreeView
    {
        private Color _hilightText = SystemColors.HighlightText;
        private Color _hilightBackground = SystemColors.Highlight;

        public GraphiteTree()
        {
            ImageList = new ImageList();
        }

        public Color HilightText { get { return _hilightText; } set { _hilightText = value; Invalidate(); } }
        public Color HilightBackground { get { return _hilightBackground; } set { _hilightBackground = value; Invalidate(); } }
        public Bitmap GlyphChecked { get; set; }
        public Bitmap GlyphUnChecked { get; set; }
        public bool Selecting { get; set; }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            Selecting = true;
            base.OnBeforeSelect(e);
            if (e.Cancel) Selecting = false;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            Selecting = false;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            TreeNode node = e.Node;
            Rectangle r = node.Bounds;
            if (r.IsEmpty) return;
            Graphics g = e.Graphics;
            if (DrawMode == TreeViewDrawMode.OwnerDrawAll)
            {
                using (Brush back = new SolidBrush(BackColor))
                    g.FillRectangle(back, e.Bounds);
                int x = r.X;
                Image image = node is ITreeImageNode ? ((ITreeImageNode)node).Image : null;
                if (ImageList != null)
                {
                    x -= ImageList.ImageSize.Width + 3;
                    int i = node.ImageIndex >= 0 ? node.ImageIndex : ImageIndex;
                    if (image == null && ImageList.Images.ContainsKey(node.ImageKey)) image = ImageList.Images[node.ImageKey];
                    else if (image == null && i >= 0 && i < ImageList.Images.Count) image = ImageList.Images[i];
                }
                Size size = ImageList != null ? ImageList.ImageSize : image != null ? image.Size : Size.Empty;
                if (image != null) g.DrawImage(image, x, r.Y + (r.Height - size.Height) / 2, size.Width, size.Height);
                if (CheckBoxes)
                {
                    x -= 16;
                    Bitmap glyph = node.Checked ? GlyphChecked : GlyphUnChecked;
                    if (glyph != null) g.DrawImage(glyph, x, r.Y + (r.Height - glyph.Height) / 2);
                    else ControlPaint.DrawCheckBox(g, x, r.Y + (r.Height - 13) / 2, 13, 13, node.Checked ? ButtonState.Checked : ButtonState.Normal);
                }
                if (ShowPlusMinus && node.Nodes.Count > 0 && (ShowRootLines || node.Level > 0))
                {
                    Rectangle box = new Rectangle(x - Indent / 2 - 4, r.Y + r.Height / 2 - 4, 8, 8);
                    g.FillRectangle(Brushes.White, box);
                    g.DrawRectangle(Pens.Gray, box);
                    g.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!node.IsExpanded) g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }
            }
            else
            {
                e.DrawDefault = false;
            }
            bool selected = node.IsSelected && (Focused || !HideSelection);
            if (selected)
                using (Brush back = new SolidBrush(_hilightBackground))
                    g.FillRectangle(back, r);
            TextRenderer.DrawText(g, node.Text, node.NodeFont ?? Font, r, selected ? _hilightText : node.ForeColor.IsEmpty ? ForeColor : node.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>A tree node that carries its own image, drawn by an owner-drawn GraphiteTree.</summary>
    public class TreeImageNode : TreeNode, ITreeImageNode
    {
        public TreeImageNode(string text, Image image) : base(text)
        {
            Image = image;
        }

        public Image Image { get; private set; }
    }
}
