using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Popup colour grid: 12 hues in 8 shades and a grey column. Hovering a cell sets PreviewColor
    /// (keeping the alpha) and calls ColorPreview, leaving calls ColorReset, and a click calls
    /// ColorChanged and closes the popup. Below the grid come the optional "None" row (Color.Empty)
    /// and the Alpha slider, which holds transparency (255 - A) and calls AlphaChanged.
    /// </summary>
    public class sytarexColorPickerPalette : PopupContentControl
    {
        private const int CELL = 12, COLS = 13, ROWS = 8, PAD = 3, GRID = 103, NONE = 13;

        public IColorPicker _Parent;
        public Color PreviewColor { get; set; }
        public TrackBar Alpha;
        private bool _blnShowAlpha;
        private bool _blnShowNone;
        private int _hover = -1;

        public sytarexColorPickerPalette(IColorPicker owner)
        {
            _Parent = owner;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Alpha = new TrackBar { AutoSize = false, Maximum = 255, TickStyle = TickStyle.None, Height = 15, Visible = false, Dock = DockStyle.Bottom };
            Alpha.Scroll += (s, e) =>
            {
                PreviewColor = Color.FromArgb(255 - Alpha.Value, PreviewColor);
                if (_Parent != null) _Parent.AlphaChanged();
            };
            Controls.Add(Alpha);
            Size = new Size(COLS * CELL + 2 * PAD, GRID);
        }

        public bool ShowAlpha
        {
            get { return _blnShowAlpha; }
            set { _blnShowAlpha = Alpha.Visible = value; }
        }

        public bool ShowNone
        {
            get { return _blnShowNone; }
            set { _blnShowNone = value; Invalidate(); }
        }

        /// <summary>Cell i (column-major) or ROWS * COLS for the "None" row.</summary>
        private Rectangle CellRect(int i)
        {
            if (i == ROWS * COLS) return new Rectangle(PAD, GRID, Width - 2 * PAD, NONE - 1);
            return new Rectangle(PAD + i / ROWS * CELL, PAD + i % ROWS * CELL, CELL - 1, CELL - 1);
        }

        private static Color CellColor(int i)
        {
            int col = i / ROWS, row = i % ROWS;
            if (i == ROWS * COLS) return Color.Empty;
            if (col == 12)
            {
                int g = 255 - row * 255 / (ROWS - 1);
                return Color.FromArgb(g, g, g);
            }
            // HSL to RGB at full saturation, lightness falling from 8/9 to 1/9 down the column.
            float l = 1 - (row + 1) / 9f, a = Math.Min(l, 1 - l);
            Func<int, int> ch = n =>
            {
                float k = (n + col) % 12;
                return (int)(255 * (l - a * Math.Max(-1, Math.Min(Math.Min(k - 3, 9 - k), 1))));
            };
            return Color.FromArgb(ch(0), ch(8), ch(4));
        }

        private int HitTest(Point p)
        {
            for (int i = 0; i <= ROWS * COLS; i++)
                if ((i < ROWS * COLS || _blnShowNone) && CellRect(i).Contains(p)) return i;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < ROWS * COLS; i++)
                using (var brush = new SolidBrush(CellColor(i)))
                    e.Graphics.FillRectangle(brush, CellRect(i));
            if (_blnShowNone)
                TextRenderer.DrawText(e.Graphics, "None", Font, CellRect(ROWS * COLS), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (_hover >= 0)
                e.Graphics.DrawRectangle(Pens.Black, CellRect(_hover));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = HitTest(e.Location);
            if (i == _hover) return;
            _hover = i;
            Invalidate();
            if (_Parent == null) return;
            if (i < 0) _Parent.ColorReset();
            else Preview(i);
        }

        private void Preview(int i)
        {
            Color c = CellColor(i);
            PreviewColor = c.IsEmpty ? c : Color.FromArgb(255 - Alpha.Value, c);
            _Parent.ColorPreview();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover = -1;
            Invalidate();
            if (_Parent != null) _Parent.ColorReset();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = HitTest(e.Location);
            if (i < 0 || _Parent == null) return;
            Preview(i);
            _Parent.ColorChanged();
            ClosePopup();
        }
    }
}
