using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// Drawing helpers, callable as GraphicsHelper.X(g, ...) or as extensions (g.DrawBox(...)).
    /// A box is a rounded rectangle; an empty fill or border colour is left out.
    /// </summary>
    public static class GraphicsHelper
    {
        /// <summary>ContentAlignment flags go 1, 2, 4 across and ×16 down, so bit n gives column n % 4, row n / 4.</summary>
        public static StringFormat FormatFromContentAlignment(ContentAlignment alignment)
        {
            int n = 0;
            for (int v = (int)alignment; v > 1; v >>= 1) n++;
            return new StringFormat { Alignment = (StringAlignment)(n % 4), LineAlignment = (StringAlignment)(n / 4) };
        }

        public static GraphicsPath GetRoundedRect(RectangleF r, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            float d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
            if (d <= 0)
            {
                path.AddRectangle(r);
                return path;
            }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        public static void DrawBox(this Graphics g, RectangleF r, Color fill, Color border, float radius, float width)
        {
            DrawBox(g, r, fill, fill, border, radius, 90, width);
        }

        public static void DrawBox(this Graphics g, RectangleF r, Color top, Color bottom, Color border, float radius = 0, float angle = 90, float width = 1)
        {
            using (GraphicsPath path = GetRoundedRect(r, radius))
            {
                if (!top.IsEmpty && r.Width > 0 && r.Height > 0)
                    using (LinearGradientBrush brush = new LinearGradientBrush(r, top, bottom, angle))
                        g.FillPath(brush, path);
                DrawBorder(g, path, border, width);
            }
        }

        /// <summary>Fills the box like a plastic button: the colours' top and bottom halves.</summary>
        public static void DrawBox(this Graphics g, RectangleF r, GradientItemColors colors, Color border, float radius, float width)
        {
            if (r.Width <= 0 || r.Height <= 1) return;
            using (GraphicsPath path = GetRoundedRect(r, radius))
            {
                GraphicsState state = g.Save();
                g.SetClip(path, CombineMode.Intersect);
                RectangleF top = new RectangleF(r.X, r.Y, r.Width, r.Height / 2);
                RectangleF bottom = new RectangleF(r.X, top.Bottom, r.Width, r.Height - top.Height);
                using (LinearGradientBrush b1 = new LinearGradientBrush(top, colors.FillTop1, colors.FillTop2, 90f),
                       b2 = new LinearGradientBrush(bottom, colors.FillBottom1, colors.FillBottom2, 90f))
                {
                    g.FillRectangle(b1, top);
                    g.FillRectangle(b2, bottom);
                }
                g.Restore(state);
                DrawBorder(g, path, border, width);
            }
        }

        private static void DrawBorder(Graphics g, GraphicsPath path, Color border, float width)
        {
            if (border.IsEmpty) return;
            using (Pen pen = new Pen(border, width))
                g.DrawPath(pen, path);
        }

        public static Rectangle GetRectBounds(this Bitmap bmp)
        {
            return new Rectangle(0, 0, bmp.Width, bmp.Height);
        }

        /// <summary>The rectangle's size placed in the middle of the container.</summary>
        public static Rectangle Center(this Rectangle r, Rectangle container)
        {
            return new Rectangle(container.X + (container.Width - r.Width) / 2, container.Y + (container.Height - r.Height) / 2, r.Width, r.Height);
        }

        /// <summary>A screen copy of the form's client area.</summary>
        public static Bitmap CopyFormClientArea(this Form f)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, f.ClientSize.Width), Math.Max(1, f.ClientSize.Height));
            using (Graphics g = Graphics.FromImage(bmp))
                g.CopyFromScreen(f.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
            return bmp;
        }
    }

    /// <summary>The older name of the static helpers.</summary>
    public static class GraphicsExtenders
    {
        public static void DrawBox(Graphics g, RectangleF r, Color fill, Color border, float radius, float width)
        {
            GraphicsHelper.DrawBox(g, r, fill, border, radius, width);
        }

        public static Rectangle GetRectBounds(Bitmap bmp)
        {
            return GraphicsHelper.GetRectBounds(bmp);
        }
    }
}
