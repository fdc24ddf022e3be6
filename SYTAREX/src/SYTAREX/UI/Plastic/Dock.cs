using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Control that acts as a toolbar, and allows SYTAREX.UI.Plastic.ToolButton and WindowsForms buttons, but not menus to be docked to the left  or right sides
    /// it is usually anchored to the top.
    /// </summary>
    [
    Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design",typeof(System.ComponentModel.Design.IDesigner)),
    ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\Dock\\Dock.toolbox.png")
    ]
    public class Dock : System.Windows.Forms.Control
    {
         bool _blnLookPlastic = false;
         bool _blnShowSeperator;
         Color _colorFrom = Color.FromArgb(197,197,197);
         Color _colorTo = Color.FromArgb(150,150,150);


        public Dock()  {
            // ContainerControl together with the ParentControlDesigner lets buttons be dropped
            // onto the dock at design time.
            SetStyle(ControlStyles.ContainerControl, true);
            // ResizeRedraw is needed because the gradient and the border lines are stretched to
            // the full size, so any resize must repaint everything.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }
        //----------------------------------------------------------
    #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            // 
            // sytarexMetalDock
            // 
            this.SuspendLayout();
            this.DoubleBuffered = true;
            this.Name = "sytarexMetalDock";
            this.Size = new System.Drawing.Size(269, 68);
            this.ResumeLayout(false);
        }

    #endregion
        //----------------------------------------------------------
        #region Properties
        public Color ColorFrom {
            get{return _colorFrom;}
            set {_colorFrom = value; Invalidate();}
        }
        public bool Plastic {
            get{return _blnLookPlastic;}
            set {_blnLookPlastic = value; Invalidate();}
        }
        public Color ColorTo {
            get{return _colorTo;}
            set {_colorTo = value; Invalidate();}
        }
        public bool ShowSeperator {
            get{return  _blnShowSeperator;}
            set {_blnShowSeperator = value;Invalidate();}
        }
        #endregion
        //----------------------------------------------------------
        #region Methods
        /// <summary>
        /// Relayout the tools from left to right again.
        /// Sometimes, when setting a tol visible/invisbile, the layout is off. Sue to problems with anchoring. Call this to correct the layout
        /// </summary>
        public void LayoutTools()
        {
            ToolButton previous_tool=null;
            ToolButton tool;
            SortedList<int,ToolButton> items=new SortedList<int,ToolButton>();

            foreach (Control control in this.Controls) {
                // Only buttons that are not anchored to the right are laid out here;
                // right-anchored buttons keep their positions.
                if (  (control is ToolButton)==true && (control.Anchor & AnchorStyles.Right)!=AnchorStyles.Right) {
                    tool = (ToolButton)control;
                    // The key is the current Left; a button that shares its Left with one already
                    // added is keyed just after it, so every button is still laid out.
                    int left = tool.Left;
                    while (items.ContainsKey(left)) left++;
                    items.Add(left,tool);
                }
            }
            // SortedList yields the values in ascending Left order, so buttons keep their visual
            // left-to-right order and only the gaps between them are closed.
            foreach (ToolButton newtool in items.Values) { 
                if (previous_tool==null) {
                    // The first button gets a left margin equal to its top offset, so its gap from
                    // the left edge matches its gap from the top; a button at Top 4 lands at Left
                    // 4.
                    newtool.Left  = newtool.Top;
                }
                else {
                    // Each later button is placed relative to the one before it, so this loop must
                    // run in ascending order.
                    newtool.Position(previous_tool);
                }
                previous_tool = newtool;
            }
        }
        #endregion
        //----------------------------------------------------------
        #region Overriden Methods
   		protected override void OnPaint(PaintEventArgs e)
		{
            // Any exception while painting is swallowed, so a failure here leaves the dock
            // unpainted rather than stopping the form.
            try
            {
                Graphics g = e.Graphics;
                if (_blnLookPlastic)
                {
                    using (Bitmap background = SYTAREX.UI.Properties.Resources.PlasticDockBG)
                    // The source is a single pixel column 88 pixels high, and it is stretched over
                    // the whole client area to give the plastic background.
                    g.DrawImage(background, new Rectangle(0,0,Width,Height), new Rectangle(0, 0, 1, 88), GraphicsUnit.Pixel);
                    g.DrawLine(Pens.SlateGray, 0, 0, Width, 0);                                                     // slategray is the main border colour in XP
                    // The bottom border is drawn at Height - 1 because a line at Height would fall
                    // just outside the client area.
                    g.DrawLine(Pens.SlateGray, 0, Height - 1, Width, Height - 1);
                }
                else
                {
                    Rectangle rect = new Rectangle(0,0,this.Width,this.Height);
                    // The brush is a vertical gradient, so ColorFrom is at the top edge and
                    // ColorTo is at the bottom edge.
                    using (Brush brushgradient = new System.Drawing.Drawing2D.LinearGradientBrush(rect, _colorFrom, _colorTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                        e.Graphics.FillRectangle(brushgradient, rect);
                    // The separator is drawn only while the dock is docked to the top, where it
                    // divides the toolbar from the content below it.
                    if (this.Dock==DockStyle.Top && _blnShowSeperator) {
                        g.DrawLine(Pens.Black, 0,rect.Height-1, rect.Width,rect.Height-1);
                    }
                }
            }
            catch 
            {
            }
            base.OnPaint(e);
        }
        #endregion
        //----------------------------------------------------------
    }
}
