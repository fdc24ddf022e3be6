/*
 * Static palette and drawing routines that paint a two-layer gradient button face with a chamfered
 * gradient border. PaintBackground picks one of the shared GradientItemColors sets from the
 * enabled, pressed, hover and checked state. DrawGradientRectangle then fills the face with
 * DrawGradientBack and outlines it with DrawGradientBorder, which gets its outline from
 * CreateBorderPath. The ButtonBorders Start and End flags say which sides get a finished edge; a
 * side without its flag is widened so the fill and outline run past it and adjoining buttons
 * merge. The colour sets are public mutable statics, so changing one affects every caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
	public static class PlasticGradientRenderer
	{

		/// <summary>
		/// Length in pixels of the diagonal cut at each corner of the border outline built by
		/// CreateBorderPath.
		/// </summary>
		static internal float _cutMenuItemBack = 1.2F;

		static internal Color _c4 = Color.FromArgb(250,250,250);
		static internal Color _c5 = Color.FromArgb(248,248,248);
		static internal Color _c6 = Color.FromArgb(243,243,243);

		static internal Color _r1 = Color.FromArgb(255,255,251);
		static internal Color _r2 = Color.FromArgb(255,249,227);
		static internal Color _r3 = Color.FromArgb(255,242,201);
		static internal Color _r4 = Color.FromArgb(255,248,181);
		static internal Color _r5 = Color.FromArgb(255,252,229);
		static internal Color _r6 = Color.FromArgb(255,235,166);
		static internal Color _r7 = Color.FromArgb(255,213,103);
		static internal Color _r8 = Color.FromArgb(255,228,145);
		static internal Color _r9 = Color.FromArgb(160,188,228);
		static internal Color _rA = Color.FromArgb(121,153,194);
		static internal Color _rB = Color.FromArgb(182,190,192);
		static internal Color _rC = Color.FromArgb(155,163,167);

		static internal Color _rD = Color.FromArgb(233,168, 97);
		static internal Color _rE = Color.FromArgb(247,164, 39);
		static internal Color _rF = Color.FromArgb(246,156, 24);
		static internal Color _rG = Color.FromArgb(253,173, 17);
		static internal Color _rH = Color.FromArgb(254,185,108);
		static internal Color _rI = Color.FromArgb(253,164, 97);
		static internal Color _rJ = Color.FromArgb(252,143, 61);
		static internal Color _rK = Color.FromArgb(255,208,134);

		static internal Color _rL = Color.FromArgb(249,192,103);
		static internal Color _rM = Color.FromArgb(250,195, 93);
		static internal Color _rN = Color.FromArgb(248,190, 81);
		static internal Color _rO = Color.FromArgb(255,208, 49);
		static internal Color _rP = Color.FromArgb(254,214,168);
		static internal Color _rQ = Color.FromArgb(252,180,100);
		static internal Color _rR = Color.FromArgb(252,161, 54);
		static internal Color _rS = Color.FromArgb(254,238,170);

		static internal Color _rT = Color.FromArgb(249,202,113);
		static internal Color _rU = Color.FromArgb(250,205,103);
		static internal Color _rV = Color.FromArgb(248,200, 91);
		static internal Color _rW = Color.FromArgb(255,218, 59);
		/// <summary>
		/// These copy _rH, _rR and _rS at initialization; static initializers run in textual order,
		/// so they must stay below the fields they copy or they would take the default empty
		/// colour.
		/// </summary>
		static internal Color _rX = _rH;
		static internal Color _rY = _rR;
		static internal Color _rZ = _rS;
		/// <summary>
		/// Constructor order is inside top pair, inside bottom pair, fill top pair, fill bottom
		/// pair, border pair; for this set, _r1 to _r4 form the outer layer, _r5 to _r8 the inner
		/// layer, and _r9 and _rA the border.
		/// </summary>
		public static GradientItemColors ColorsSelected = new GradientItemColors(_r1,_r2,_r3,_r4,_r5,_r6,_r7,_r8,_r9,_rA);
		public static GradientItemColors ColorsPressed = new GradientItemColors(_rD,_rE,_rF,_rG,_rH,_rI,_rJ,_rK,_r9,_rA);
		public static GradientItemColors ColorsChecked = new GradientItemColors(_rL,_rM,_rN,_rO,_rP,_rQ,_rR,_rS,_r9,_rA);
		public static GradientItemColors ColorsCheckPress = new GradientItemColors(_rT,_rU,_rV,_rW,_rX,_rI,_rY,_rZ,_r9,_rA);
		public static GradientItemColors ColorsEnabled = new GradientItemColors(_r1,_r2,_r3,_r4,_r5,_r6,_r7,_r8,Color.FromArgb(217,203,150),Color.FromArgb(192,167,118));
		public static GradientItemColors ColorsDisabled = new GradientItemColors(_c4,_c6,Color.FromArgb(236,236,236),Color.FromArgb(210,210,210),_c6,Color.FromArgb(224,224,224),Color.FromArgb(200,200,200),Color.FromArgb(210,210,210),Color.FromArgb(212,212,212),Color.FromArgb(210,210,210));

		static Color GreyScale( Color color )
		{
			// Weighted luminance truncated to an integer with full alpha; for _r1 (255,255,251)
			// the sum is 76.5 + 150.45 + 27.61 = 254.56, giving grey 254.
			int Grey = (int)( color.R * 0.30 + color.G * 0.59 + color.B * 0.11 );
			return Color.FromArgb(Grey,Grey,Grey);
		}
        /// <summary>
        /// Declared after the colours it greys, so _r1, _r2, _r9 and _rA already hold their values
        /// when this runs.
        /// </summary>
        public static GradientItemColors ColorsEnabledNormal = new GradientItemColors(GreyScale( _r1), GreyScale( _r2), Color.FromArgb(231,234,238),Color.FromArgb(246,247,248),Color.FromArgb(241,243,243),Color.FromArgb(240,242,242),Color.FromArgb(221,224,228),Color.FromArgb(246,247,248),GreyScale( _r9), GreyScale( _rA) );



		public static void PaintBackground( Graphics dc, Rectangle ClientRectangle, bool Enabled = true, bool MouseOver = false, bool MouseDown = false, bool Checked = false, ButtonBorders ButtonStyle = ButtonBorders.Full, Image Glyph = null)
		{
			GradientItemColors Colores;

			// Disabled overrides every other state; when enabled, pressed wins over hover, hover
			// over checked, and checked over normal.
			if( Enabled )
			{
				if( MouseDown )
				{
					Colores = ColorsPressed;
				}
				else if(MouseOver)
				{
					Colores = ColorsSelected;
				}
				else if( Checked )
				{
					Colores = ColorsChecked;
				}
				else
				{
					Colores = ColorsEnabledNormal;
				}
			}
			else
			{
				Colores = ColorsDisabled;
			}
			DrawGradientRectangle( dc, ClientRectangle,Colores, ButtonStyle);
			if( Glyph != null )
			{
				// Centres the glyph using integer division; a 23-pixel-wide rectangle at X 0 with
				// a 16-pixel glyph puts it at 0 + 11 - 8 = 3.
				dc.DrawImage(Glyph,ClientRectangle.X + ClientRectangle.Width/2-Glyph.Width/2, ClientRectangle.Y + ClientRectangle.Height/2-Glyph.Height/2);
			}
		}

		public static void DrawGradientRectangle( Graphics g, Rectangle backRect,GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full )
		{
			DrawGradientBack( g, backRect, colors, ButtonStyle);
			DrawGradientBorder( g, backRect, colors, ButtonStyle );
		}

		public static void DrawGradientBack( Graphics g, Rectangle backRect, GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full )
		{
			// The outer layer leaves the outermost pixel ring for the border.
			backRect.Inflate(-1, -1);

			Rectangle top;
			Rectangle bottom;
			int TopHeigh;
		    
		    
		       
			// Without an End edge the fill grows one pixel to the right so it meets the next
			// button.
			if( (ButtonStyle & ButtonBorders.End) != ButtonBorders.End )
			{
				backRect.Width += 1;
			}
			TopHeigh = backRect.Height/2;

			top    = new Rectangle(backRect.X, backRect.Y, backRect.Width, TopHeigh);
			// The bottom half starts one row higher and is one row taller, overlapping the top
			// half so no seam shows. For 24x22, the rectangle shrinks to 1,1,22,20, the top
			// becomes 1,1,22,10 and the bottom 1,10,22,11.
			bottom = new Rectangle(backRect.X, backRect.Y + TopHeigh - 1 , backRect.Width, backRect.Height - TopHeigh + 1);

			using (LinearGradientBrush brushInside = new LinearGradientBrush(top, colors.InsideTop1, colors.InsideTop2, 90.0f),
				   brushOutside = new LinearGradientBrush(bottom, colors.InsideBottom1, colors.InsideBottom2, 90.0f))
			{
				g.FillRectangle( brushInside, top );
				g.FillRectangle( brushOutside, bottom );
			}


			// These 90-degree brushes run top to bottom and keep the outer halves as their bounds,
			// so the inner fill samples its gradient across the larger outer geometry.
			using (LinearGradientBrush brushInside = new LinearGradientBrush(top, colors.FillTop1, colors.FillTop2, 90.0f),
				   brushOutside = new LinearGradientBrush(bottom, colors.FillBottom1, colors.FillBottom2, 90.0f))
			{

				// Shrinking again leaves a one-pixel ring of the Inside colours around the Fill
				// layer; continuing the example, the inner rectangle is 2,2,20,18, split into
				// 2,2,20,9 and 2,11,20,9.
				backRect.Inflate(-1, -1);

				TopHeigh = backRect.Height/2;

				top    = new Rectangle(backRect.X, backRect.Y, backRect.Width, TopHeigh);
				bottom = new Rectangle(backRect.X, backRect.Y + TopHeigh, backRect.Width, backRect.Height - TopHeigh);

				g.FillRectangle( brushInside, top );
				g.FillRectangle( brushOutside, bottom );

			}


		}

		public static void DrawGradientBorder( Graphics g, Rectangle backRect,GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full, bool ShowButton = true)
		{

			float cut;
			Rectangle fullRect;



			// The outline is widened 2 pixels past each side that lacks its flag, pushing the
			// chamfered corners outside the button so neighbours join. Start only extends to the
			// right, End only shifts left, and neither extends both ways; ShowButton false ignores
			// the flags.
			if( !ShowButton)
			{
				fullRect = backRect;
			}
			else if( ( (ButtonStyle & ButtonBorders.Start) == ButtonBorders.Start ) && (ButtonStyle & ButtonBorders.End) == ButtonBorders.End )
			{
				fullRect = backRect;
			}
			else if( (ButtonStyle & ButtonBorders.Start) == ButtonBorders.Start )
			{
				fullRect = new Rectangle( backRect.X, backRect.Y, backRect.Width + 2, backRect.Height );
			}
			else if( (ButtonStyle & ButtonBorders.End) == ButtonBorders.End )
			{
				fullRect = new Rectangle( backRect.X - 2 , backRect.Y, backRect.Width + 2, backRect.Height );
			}
			else
			{
				fullRect = new Rectangle( backRect.X - 2 , backRect.Y, backRect.Width + 2 + 2, backRect.Height );
			}
			



			cut = _cutMenuItemBack;

			using (new UseAntiAlias(g))
			{
				Rectangle r2 = fullRect;
				r2.Inflate( 1, 1);
			
				using (LinearGradientBrush brushFill = new LinearGradientBrush(r2, colors.Border1  ,colors.Border2  , 90.0f))
				{
					// The bell shape focused at 0.5 puts Border2 at the vertical middle of the
					// outline and fades to Border1 at both the top and the bottom.
					brushFill.SetSigmaBellShape(0.5f);

					using (Pen borderPen = new Pen(brushFill	))
					{
						using( GraphicsPath pathBorder = CreateBorderPath(fullRect, cut ))
						{
							g.DrawPath(borderPen, pathBorder);
						}
						// Without a Start edge a straight vertical line is drawn at the button's
						// left edge as a divider from the previous button.
						if( (ButtonStyle & ButtonBorders.Start) != ButtonBorders.Start )
						{

							g.DrawLine( borderPen, backRect.X, backRect.Top, backRect.X, backRect.Bottom);
						}
						
					}
				}
			}
		}


		/// <summary>
		/// Returns a new path that the caller must dispose; DrawGradientBorder does this with a
		/// using block.
		/// </summary>
		public static GraphicsPath CreateBorderPath(Rectangle rect, float cut)
		{
			// Pens draw on the line itself and Right and Bottom lie one past the last pixel, so
			// shrinking by one keeps the outline inside the rectangle.
			rect.Width -= 1;
			rect.Height -= 1;
            
			GraphicsPath path;
            
			path = new GraphicsPath();
			// Eight segments trace an octagon clockwise from the top edge, cutting each corner
			// diagonally by cut. With 0,0,24,22 and cut 1.2, the top runs from X 1.2 to 21.8 at Y
			// 0, and the last segment ends where the first began.
			path.AddLine(rect.Left + cut, rect.Top, rect.Right - cut, rect.Top);
			path.AddLine(rect.Right - cut, rect.Top, rect.Right, rect.Top + cut);
			path.AddLine(rect.Right, rect.Top + cut, rect.Right, rect.Bottom - cut);
			path.AddLine(rect.Right, rect.Bottom - cut, rect.Right - cut, rect.Bottom);
			path.AddLine(rect.Right - cut, rect.Bottom, rect.Left + cut, rect.Bottom);
			path.AddLine(rect.Left + cut, rect.Bottom, rect.Left, rect.Bottom - cut);
			path.AddLine(rect.Left, rect.Bottom - cut, rect.Left, rect.Top + cut);
			path.AddLine(rect.Left, rect.Top + cut, rect.Left + cut, rect.Top);
            
			return path;
		}


	}



	/// <summary>
	/// A mutable set of ten colours; instances are shared through the static fields, so editing a
	/// field changes painting everywhere. DrawGradientBack uses the Inside pairs for the outer
	/// layer and the Fill pairs for the inner layer, and DrawGradientBorder uses the Border pair.
	/// </summary>
	public class GradientItemColors
	{



		public Color Border1;
		public Color Border2;
		public Color FillBottom1;
		public Color FillBottom2;
		public Color FillTop1;
		public Color FillTop2;
		public Color InsideBottom1;
		public Color InsideBottom2;
		public Color InsideTop1;
		public Color InsideTop2;

		public GradientItemColors( Color insideTop1,Color insideTop2, Color insideBottom1, Color insideBottom2,
			Color fillTop1, Color fillTop2, Color fillBottom1, Color fillBottom2 ,Color border1, Color border2)
		{
			InsideTop1 = insideTop1;
			InsideTop2 = insideTop2;
			InsideBottom1 = insideBottom1;
			InsideBottom2 = insideBottom2;
			FillTop1  = fillTop1;
			FillTop2 =  fillTop2;
			FillBottom1 = fillBottom1;
			FillBottom2 = fillBottom2;
			Border1 = border1;
			Border2 = border2;
		}
	}

}
