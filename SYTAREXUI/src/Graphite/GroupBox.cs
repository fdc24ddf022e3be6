using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public enum GroupBoxStyles
    {
        Graphite,
        Aperature
    }

    /// <summary>
    /// Container with a caption bar BarHeight high across the top. DrawOptions picks what is
    /// painted: the caption text with its glyph, the body (bar and ClientColor below it), and the
    /// border. Graphite has a square frame and a dark bar with white text, Aperature a rounded light
    /// frame. Children are placed by the caller; Collapsed shrinks the box to its bar.
    /// </summary>
    public class GroupBox : Panel
    {
        [Flags]
        public enum DrawFlags
        {
            Text = 1,
            Body = 2,
            Border = 4,
            All = Text | Body | Border
        }

        private int _barHeight = 29;
        private string _caption = "";
        private Color _clientColor = SystemColors.Control;
        private bool _collapsed;
        private int _expandedHeight;
        private Bitmap _glyph;
        private DrawFlags _drawOptions = DrawFlags.All;
        private GroupBoxStyles _style;

        public GroupBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public int BarHeight
        {
            get { return _barHeight; }
            set { _barHeight = value; Invalidate(); }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? ""; Invalidate(); }
        }

        public Color ClientColor
        {
            get { return _clientColor; }
            set { _clientColor = value; Invalidate(); }
        }

        public Bitmap Glyph
        {
            get { return _glyph; }
            set { _glyph = value; Invalidate(); }
        }

        public DrawFlags DrawOptions
        {
            get { return _drawOptions; }
            set { _drawOptions = value; Invalidate(); }
        }

        public GroupBoxStyles Style
        {
            get { return _style; }
            set { _style = value; Invalidate(); }
        }

        /// <summary>The height before collapsing is kept and given back on expanding.</summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                if (value == _collapsed) return;
                _collapsed = value;
                if (value)
                {
                    _expandedHeight = Height;
                    Height = _barHeight;
                }
                else
                {
                    Height = _expandedHeight;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            bool graphite = _style == GroupBoxStyles.Graphite;
            float radius = graphite ? 0 : 4;
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            Rectangle bar = new Rectangle(0, 0, Width - 1, Math.Min(_barHeight, Height - 1));
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if ((_drawOptions & DrawFlags.Body) != 0)
            {
                g.DrawBox(r, _clientColor, Color.Empty, radius, 1);
                if (graphite)
                    g.DrawBox(bar, Color.FromArgb(112, 120, 128), Color.FromArgb(64, 70, 78), Color.Empty);
                else
                    g.DrawBox(bar, Color.White, Color.FromArgb(221, 226, 232), Color.Empty, radius);
            }
            if ((_drawOptions & DrawFlags.Border) != 0)
                g.DrawBox(r, Color.Empty, graphite ? Color.FromArgb(64, 70, 78) : Color.FromArgb(182, 190, 192), radius, 1);
            if ((_drawOptions & DrawFlags.Text) != 0)
            {
                int x = 6;
                if (_glyph != null)
                {
                    g.DrawImage(_glyph, x, (bar.Height - _glyph.Height) / 2);
                    x += _glyph.Width + 4;
                }
                using (StringFormat format = GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft))
                using (Brush brush = new SolidBrush(graphite && (_drawOptions & DrawFlags.Body) != 0 ? Color.White : ForeColor))
                    g.DrawString(_caption, Font, brush, new Rectangle(x, 0, Width - x - 4, bar.Height), format);
            }
        }
    }
}
