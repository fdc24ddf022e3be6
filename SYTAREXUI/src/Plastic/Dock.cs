/*
 * A container panel for tool buttons. It paints one of two backgrounds: a stretched bitmap strip
 * with slate lines at the top and bottom, or a vertical gradient with an optional separator line.
 * LayoutTools lines up the child ToolButton controls from left to right in their current order. It
 * leaves out any button anchored to the right. Property setters repaint the panel when they
 * change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Properties;
namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// The parent-control designer lets child controls be dropped onto the dock at design time.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\Dock\\Dock.toolbox.png")]
    public class Dock : Control
    {
        public Dock()
        {
            SetStyle(ControlStyles.ContainerControl , true);
            SetStyle(ControlStyles.ResizeRedraw ,true);
            SetStyle(ControlStyles.AllPaintingInWmPaint ,true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer ,true);
            this.InitializeComponent();
        }
        #region " Private Fields "
        private bool _blnLookPlastic;
        private bool _blnShowSeperator;
        private Color _colorFrom = Color.FromArgb(197, 197, 197);
        private Color _colorTo = Color.FromArgb(150, 150, 150);
        #endregion
        #region " Component Designer generated code "
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.DoubleBuffered = true;

            this.Name = "sytarexMetalDock";
            this.Size = new Size(269, 68);
            this.ResumeLayout(false);
        }
        #endregion
        #region " Properties "
        public Color ColorFrom
        {
            get { return _colorFrom; }
            set
            {
                _colorFrom = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Selects the bitmap background instead of the ColorFrom to ColorTo gradient.
        /// </summary>
        public bool Plastic
        {
            get { return _blnLookPlastic; }
            set
            {
                _blnLookPlastic = value;

                this.Invalidate();
            }
        }
        public Color ColorTo
        {
            get { return _colorTo; }
            set
            {
                _colorTo = value;
                this.Invalidate();
            }
        }
        public bool ShowSeperator
        {
            get { return _blnShowSeperator; }
            set
            {
                _blnShowSeperator = value;
                this.Invalidate();
            }
        }
        #endregion
        /// <summary>
        /// The first button gets a left margin equal to its top margin. Each later button is placed
        /// relative to the one before it through Position. Buttons anchored to the right are not
        /// moved.
        /// </summary>
        public void LayoutTools()
        {
            ToolButton prevTool = null;
            ToolButton tool = null;
            List<ToolButton> oL = new List<ToolButton>() ;
            foreach (Control c in this.Controls)
            {
                // The check reads the right anchor bit alone, so a button anchored left and right
                // is also left out.
                if (c is ToolButton && (c.Anchor & AnchorStyles.Right) != AnchorStyles.Right)
            {
                   tool = (ToolButton)c;
                   // Buttons are collected here and ordered by Left below.
                   oL.Add(tool) ;
                }
            }
              // Sorting by the current Left value keeps the order the buttons already have on
              // screen.
              oL.Sort(delegate(ToolButton a, ToolButton b) { return a.Left.CompareTo(b.Left); });
              foreach (ToolButton t  in oL)
            {
              if (prevTool == null)
              {
                t.Left = t.Top;
              }
              else
              {
                t.Position(prevTool);
              }
              prevTool = t;
              }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try {
            Graphics g = e.Graphics;
            if (_blnLookPlastic)
            {
                // Only a 1 by 88 pixel column of the resource is stretched across the whole dock.
                // The bitmap is disposed after drawing.
                using (Bitmap bmpDock = Resources.PlasticDockBG)
                g.DrawImage(bmpDock, new Rectangle(0, 0, this.Width, this.Height), new Rectangle(0, 0, 1, 88), GraphicsUnit.Pixel);
                g.DrawLine(Pens.SlateGray, 0, 0, this.Width, 0);
                g.DrawLine(Pens.SlateGray, 0, this.Height -1, this.Width, this.Height - 1);
            }
            else
            {
               // ColorFrom is drawn at the top and ColorTo at the bottom.
               Rectangle r = new Rectangle(0, 0, Width, Height);
               // The gradient brush is created on every paint and disposed after use.
               using (Brush b = new LinearGradientBrush(r, _colorFrom, _colorTo, LinearGradientMode.Vertical))
               e.Graphics.FillRectangle(b, r);
                if (_blnShowSeperator)
                {
                    // The separator is drawn on the edge that faces the rest of the form. For
                    // other Dock settings, no separator is drawn.
                    if (this.Dock == DockStyle.Top)
                {
                        g.DrawLine(Pens.Black, 0, r.Height-1, r.Width, r.Height - 1);
                }
                    else if (this.Dock == DockStyle.Bottom)
                {
                        g.DrawLine(Pens.Black, 0, 0, r.Width, 0);
                }
               }
            }
            }catch{}
            base.OnPaint(e);
        }
    }
}
