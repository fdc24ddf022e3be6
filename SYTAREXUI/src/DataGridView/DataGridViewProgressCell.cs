using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.DataGridView
{
    /// <summary>Image cell that paints its value, a percentage from 0 to 100, as a bar with the figure on it.</summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        private static readonly Bitmap _blank = new Bitmap(1, 1);

        public override object DefaultNewRowValue
        {
            get { return null; }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return _blank;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            int percent = value == null || value is DBNull ? 0 : Math.Max(0, Math.Min(100, Convert.ToInt32(value)));
            Rectangle rect = cellBounds;
            rect.Inflate(-3, -3);
            rect.Width--;
            rect.Height--;
            g.FillRectangle(Brushes.White, rect);
            g.FillRectangle(Brushes.LimeGreen, rect.X, rect.Y, rect.Width * percent / 100, rect.Height);
            g.DrawRectangle(SystemPens.ControlDark, rect);
            TextRenderer.DrawText(g, percent + "%", cellStyle.Font, rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
