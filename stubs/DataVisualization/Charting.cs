/*
 * Stand-in for System.Windows.Forms.DataVisualization (the MS Chart control). Mono ships only a
 * skeleton of it that throws NotImplementedException, so the report charts could not be built.
 * Only the members the programs use; charts are drawn with System.Drawing (line, point, column
 * and error-bar series, linear or log axes, strip lines, a legend) and saved with SaveImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Column, ErrorBar }
    public enum MarkerStyle { None, Circle, Diamond }
    public enum ChartDashStyle { NotSet, Solid, Dash }
    public enum ChartImageFormat { Png }
    public enum TickMarkStyle { None, OutsideArea }

    public class NamedList<T> : List<T>
    {
        readonly Func<T, string> name;
        internal NamedList(Func<T, string> name) { this.name = name; }
        public T this[string key] => this.First(x => name(x) == key);
    }

    public class ElementPosition
    {
        public float X, Y, Width, Height;
        public ElementPosition(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.LightGray;
    }
    public class TickMark { public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea; }
    public class LabelStyle { public string Format { get; set; } = ""; }

    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public string Text { get; set; } = "";
    }

    public class Axis
    {
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public bool IsLogarithmic { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public List<StripLine> StripLines { get; } = new List<StripLine>();

        internal double Lo, Hi;
        internal double T(double v) => IsLogarithmic ? Math.Log10(v) : v;

        // Fixes the shown range from the set bounds or else the data.
        internal void Fit(IEnumerable<double> data)
        {
            var d = data.Where(v => !double.IsNaN(v) && !double.IsInfinity(v) && (!IsLogarithmic || v > 0)).ToList();
            Lo = !double.IsNaN(Minimum) && (!IsLogarithmic || Minimum > 0) ? T(Minimum) : d.Count == 0 ? 0 : IsLogarithmic ? Math.Floor(T(d.Min())) : Math.Min(0, Math.Floor(d.Min()));
            Hi = !double.IsNaN(Maximum) ? T(Maximum) : d.Count > 0 ? T(d.Max()) : 1;
            if (double.IsNaN(Maximum) && !IsLogarithmic) Hi = Lo + Step(Hi - Lo) * Math.Ceiling((Hi - Lo) / Step(Hi - Lo));
            if (!(Hi > Lo)) Hi = Lo + 1;
        }

        internal double Step(double range)
        {
            if (IsLogarithmic) return 1;
            if (Interval > 0) return Interval;
            double p = Math.Pow(10, Math.Floor(Math.Log10(range > 0 ? range / 5 : 1)));
            return new[] { 1, 2, 5, 10 }.Select(m => m * p).First(s => range / s <= 10);
        }

        internal string Label(double v)
        {
            v = IsLogarithmic ? Math.Pow(10, v) : v;
            string f = LabelStyle.Format;
            return f.Contains("{") ? string.Format(f, v) : v.ToString(f == "" ? "G4" : f);
        }
    }

    public class ChartArea
    {
        public string Name { get; set; } = "";
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend
    {
        public string Name { get; set; } = "";
        public ElementPosition Position { get; set; }
    }

    // A point's looks default to its series' until set.
    public class DataPoint
    {
        internal Series S;
        Color? color, borderColor, markerColor;
        int? markerSize, borderWidth, markerBorderWidth;
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get => color ?? S.Color; set => color = value; }
        public Color BorderColor { get => borderColor ?? S.MarkerBorderColor; set => borderColor = value; }
        public Color MarkerColor { get => markerColor ?? S.MarkerColor; set => markerColor = value; }
        public int MarkerSize { get => markerSize ?? S.MarkerSize; set => markerSize = value; }
        public int BorderWidth { get => borderWidth ?? S.BorderWidth; set => borderWidth = value; }
        public int MarkerBorderWidth { get => markerBorderWidth ?? S.MarkerBorderWidth; set => markerBorderWidth = value; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        readonly Series series;
        internal DataPointCollection(Series series) { this.series = series; }
        public int AddXY(double x, params double[] y)
        {
            Add(new DataPoint { S = series, XValue = x, YValues = y });
            return Count - 1;
        }
    }

    public class Series
    {
        public Series() { Points = new DataPointCollection(this); }
        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public string LegendText { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; }
        public Color MarkerBorderColor { get; set; }
        public int MarkerBorderWidth { get; set; } = 1;
        public int YValuesPerPoint { get; set; } = 1;
        public bool IsVisibleInLegend { get; set; } = true;
        public DataPointCollection Points { get; }
    }

    public class Chart : Control
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.Crimson, Color.MediumPurple, Color.SaddleBrown };

        public NamedList<Series> Series { get; } = new NamedList<Series>(s => s.Name);
        public NamedList<ChartArea> ChartAreas { get; } = new NamedList<ChartArea>(a => a.Name);
        public NamedList<Legend> Legends { get; } = new NamedList<Legend>(l => l.Name);

        public void SaveImage(string fileName, ChartImageFormat format)
        {
            using (var bmp = new Bitmap(Width, Height))
            {
                using (var g = Graphics.FromImage(bmp)) Draw(g, Width, Height);
                bmp.Save(fileName, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, Width, Height);
        }

        static Pen MakePen(Color c, float width, ChartDashStyle dash)
        {
            return new Pen(c, width) { DashStyle = dash == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid };
        }

        void Draw(Graphics g, int w, int h)
        {
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (ChartAreas.Count == 0) return;
            var area = ChartAreas[0];
            float k = Math.Max(0.5f, Math.Min(w / 570f, h / 430f));
            var font = new Font(FontFamily.GenericSansSerif, 7.5f * k);
            var plot = new RectangleF(70 * k, 15 * k, w - 90 * k, h - 70 * k);
            var series = Series.Where(s => s.ChartArea == "" || s.ChartArea == area.Name).ToList();
            area.AxisX.Fit(series.SelectMany(s => s.Points.Select(p => p.XValue)));
            area.AxisY.Fit(series.SelectMany(s => s.Points.SelectMany(p => p.YValues)).Concat(series.Any(s => s.ChartType == SeriesChartType.Column) ? new[] { 0.0 } : new double[0]));
            Func<double, float> X = v => plot.Left + (float)((area.AxisX.T(v) - area.AxisX.Lo) / (area.AxisX.Hi - area.AxisX.Lo) * plot.Width);
            Func<double, float> Y = v => plot.Bottom - (float)((area.AxisY.T(v) - area.AxisY.Lo) / (area.AxisY.Hi - area.AxisY.Lo) * plot.Height);
            Func<float, float> Clamp = v => Math.Max(-1e5f, Math.Min(1e5f, v));

            // Axes, ticks, labels and titles.
            using (var axisPen = new Pen(Color.Black, k))
            {
                g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                foreach (var axis in new[] { area.AxisX, area.AxisY })
                {
                    double step = axis.Step(axis.Hi - axis.Lo);
                    for (double v = axis.Lo; v <= axis.Hi + step * 1e-6; v += step)
                    {
                        string text = axis.Label(v);
                        var size = g.MeasureString(text, font);
                        if (axis == area.AxisX)
                        {
                            float x = plot.Left + (float)((v - axis.Lo) / (axis.Hi - axis.Lo) * plot.Width);
                            if (axis.MajorGrid.Enabled) using (var pen = new Pen(axis.MajorGrid.LineColor)) g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                            g.DrawLine(axisPen, x, plot.Bottom, x, plot.Bottom + 4 * k);
                            g.DrawString(text, font, Brushes.Black, x - size.Width / 2, plot.Bottom + 5 * k);
                        }
                        else
                        {
                            float y = plot.Bottom - (float)((v - axis.Lo) / (axis.Hi - axis.Lo) * plot.Height);
                            if (axis.MajorGrid.Enabled) using (var pen = new Pen(axis.MajorGrid.LineColor)) g.DrawLine(pen, plot.Left, y, plot.Right, y);
                            g.DrawLine(axisPen, plot.Left - 4 * k, y, plot.Left, y);
                            g.DrawString(text, font, Brushes.Black, plot.Left - 5 * k - size.Width, y - size.Height / 2);
                        }
                    }
                }
            }
            using (var xf = new Font(area.AxisX.TitleFont.FontFamily, area.AxisX.TitleFont.Size * k, area.AxisX.TitleFont.Style))
            using (var yf = new Font(area.AxisY.TitleFont.FontFamily, area.AxisY.TitleFont.Size * k, area.AxisY.TitleFont.Style))
            {
                var size = g.MeasureString(area.AxisX.Title, xf);
                g.DrawString(area.AxisX.Title, xf, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, h - size.Height - 8 * k);
                size = g.MeasureString(area.AxisY.Title, yf);
                var state = g.Save();
                g.TranslateTransform(4 * k, plot.Top + (plot.Height + size.Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(area.AxisY.Title, yf, Brushes.Black, 0, 0);
                g.Restore(state);
            }

            g.SetClip(RectangleF.Inflate(plot, 1, 1));
            // Strip lines: a band from IntervalOffset over StripWidth, at least a pixel wide.
            foreach (var axis in new[] { area.AxisX, area.AxisY })
                foreach (var s in axis.StripLines)
                {
                    bool onX = axis == area.AxisX;
                    float a = onX ? X(s.IntervalOffset) : Y(s.IntervalOffset + s.StripWidth);
                    float b = onX ? X(s.IntervalOffset + s.StripWidth) : Y(s.IntervalOffset);
                    if (float.IsNaN(a) || float.IsNaN(b)) continue;
                    float from = Clamp(Math.Min(a, b)), size = Math.Max(k, Math.Abs(b - a));
                    using (var pen = MakePen(s.BackColor, size, s.BorderDashStyle))
                        if (onX) g.DrawLine(pen, from, plot.Top, from, plot.Bottom);
                        else g.DrawLine(pen, plot.Left, from, plot.Right, from);
                    if (s.Text != "")
                        g.DrawString(s.Text, font, Brushes.Black, onX ? from + 2 * k : plot.Left + 2 * k, onX ? plot.Top + 2 * k : from - 12 * k);
                }

            for (int i = 0; i < series.Count; i++)
            {
                var s = series[i];
                var color = s.Color.IsEmpty ? Palette[i % Palette.Length] : s.Color;
                var pts = s.Points.Where(p => p.YValues.Length > 0 && !double.IsNaN(p.XValue) && !double.IsInfinity(p.XValue) && !double.IsNaN(p.YValues[0]) && !double.IsInfinity(p.YValues[0])
                    && (!area.AxisX.IsLogarithmic || p.XValue > 0)).ToList();
                if (s.ChartType == SeriesChartType.Line)
                {
                    if (pts.Count > 1)
                        using (var pen = MakePen(color, s.BorderWidth * k, s.BorderDashStyle))
                            g.DrawLines(pen, pts.Select(p => new PointF(Clamp(X(p.XValue)), Clamp(Y(p.YValues[0])))).ToArray());
                    if (s.MarkerStyle != MarkerStyle.None)
                        foreach (var p in pts)
                            Marker(g, s.MarkerStyle, p, color, X(p.XValue), Y(p.YValues[0]), k);
                }
                else if (s.ChartType == SeriesChartType.Column)
                {
                    var xs = pts.Select(p => X(p.XValue)).OrderBy(v => v).ToList();
                    float bw = Math.Max(k, 0.8f * (xs.Count > 1 ? xs.Zip(xs.Skip(1), (a, b) => b - a).Where(d => d > 0).DefaultIfEmpty(plot.Width / 10).Min() : plot.Width / 10));
                    using (var brush = new SolidBrush(color))
                        foreach (var p in pts)
                        {
                            float top = Clamp(Y(p.YValues[0])), bottom = Clamp(Y(0));
                            g.FillRectangle(brush, X(p.XValue) - bw / 2, Math.Min(top, bottom), bw, Math.Abs(bottom - top));
                        }
                }
                else if (s.ChartType == SeriesChartType.ErrorBar)
                {
                    using (var pen = new Pen(color, Math.Max(1, s.BorderWidth) * k))
                        foreach (var p in pts.Where(p => p.YValues.Length >= 3))
                        {
                            float x = X(p.XValue), lo = Clamp(Y(p.YValues[1])), hi = Clamp(Y(p.YValues[2])), cap = s.MarkerSize * k;
                            g.DrawLine(pen, x, lo, x, hi);
                            g.DrawLine(pen, x - cap, lo, x + cap, lo);
                            g.DrawLine(pen, x - cap, hi, x + cap, hi);
                        }
                }
                else
                    foreach (var p in pts)
                        Marker(g, s.MarkerStyle, p, color, X(p.XValue), Y(p.YValues[0]), k);
            }
            g.ResetClip();

            // Legend: the given position in percent of the chart, else the top right corner.
            var shown = series.Where(s => s.IsVisibleInLegend).ToList();
            if (Legends.Count == 0 || shown.Count == 0) return;
            var pos = Legends[0].Position;
            float lx = pos != null ? pos.X * w / 100 : plot.Right - 150 * k, ly = pos != null ? pos.Y * h / 100 : plot.Top + 5 * k;
            for (int i = 0; i < shown.Count; i++)
            {
                var s = shown[i];
                var color = s.Color.IsEmpty ? Palette[series.IndexOf(s) % Palette.Length] : s.Color;
                float y = ly + i * 14 * k;
                if (s.ChartType == SeriesChartType.Line)
                    using (var pen = MakePen(color, s.BorderWidth * k, s.BorderDashStyle)) g.DrawLine(pen, lx, y + 6 * k, lx + 16 * k, y + 6 * k);
                else if (s.ChartType == SeriesChartType.Point)
                    Marker(g, s.MarkerStyle, new DataPoint { S = s }, color, lx + 8 * k, y + 6 * k, k);
                else
                    using (var brush = new SolidBrush(color)) g.FillRectangle(brush, lx + 3 * k, y + 1 * k, 10 * k, 10 * k);
                g.DrawString(s.LegendText != "" ? s.LegendText : s.Name, font, Brushes.Black, lx + 20 * k, y);
            }
        }

        static void Marker(Graphics g, MarkerStyle style, DataPoint p, Color color, float x, float y, float k)
        {
            float r = Math.Max(1, p.MarkerSize) * k / 2;
            var shape = new GraphicsPath();
            if (style == MarkerStyle.Diamond)
                shape.AddPolygon(new[] { new PointF(x, y - r), new PointF(x + r, y), new PointF(x, y + r), new PointF(x - r, y) });
            else
                shape.AddEllipse(x - r, y - r, 2 * r, 2 * r);
            using (shape)
            using (var brush = new SolidBrush(p.MarkerColor.IsEmpty ? color : p.MarkerColor))
            {
                g.FillPath(brush, shape);
                if (!p.BorderColor.IsEmpty)
                    using (var pen = new Pen(p.BorderColor, p.MarkerBorderWidth * k)) g.DrawPath(pen, shape);
            }
        }
    }
}
