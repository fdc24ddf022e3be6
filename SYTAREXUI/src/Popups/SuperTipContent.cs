/*
 * A fixed-size tooltip panel that paints a gradient background with a border, a bold title, an
 * optional image and a wrapped description. Setting Title, Description or Image stores the value,
 * recomputes the size through AutoSize and repaints. AutoSize measures the title and description
 * text, applies minimums for the image and padding, and then pins MinimumSize, MaximumSize and
 * Size to one value. Painting reads MinimumSize.Width to lay out the description, so the two must
 * stay in step.
 */
namespace SYTAREX.UI.Popups;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>Summary description for SuperTooltipContent.</summary>
internal class SuperTipContent : System.Windows.Forms.UserControl
{
    #region "Constants"
    /// <summary>
    /// Gap in pixels between the border and the text, also added below the measured description.
    /// </summary>
    private const int PAD = 6;
    /// <summary>
    /// Added to the image width and height to get the smallest size the panel may take when an
    /// image is shown.
    /// </summary>
    private const int PAD_IMG = 28;
    #endregion
    #region "Fields"
    private string _strDescription = "Description";
    private string _strTitle = "Title";
    private Bitmap _bmpImage;
    private System.ComponentModel.IContainer components;
    #endregion
    #region "Constructors"
    public SuperTipContent()
    {
        // Repaints the whole control on resize and paints off screen in one pass, so the gradient
        // is redrawn without flicker.
        this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        this.InitializeComponent();
    }
    #endregion
    #region " Properties "

    public string Title
    {
        get
        {
            return this._strTitle;
        }
        set
        {
            this._strTitle = value;
            // Each setter resizes at once, so the size tracks the content after every change.
            this.AutoSize();
            this.Invalidate();
        }
    }

    public string Description
    {
        get
        {
            return this._strDescription;
        }
        set
        {
            this._strDescription = value;
            this.AutoSize();
            this.Invalidate();
        }
    }

    public Bitmap Image
    {
        get
        {
            return this._bmpImage;
        }
        set
        {
            this._bmpImage = value;
            this.AutoSize();
            this.Invalidate();
        }
    }
    #endregion

    #region " Event Handlers "
    private void SuperTipContent_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        System.Drawing.Rectangle rb = this.ClientRectangle;
        // Shrinks by one pixel because DrawRectangle covers Width+1 by Height+1 pixels; without it
        // the right and bottom border lines would fall outside the client area.
        rb.Width -= 1;
        rb.Height -= 1;

        // Draw Background w/border
        using (LinearGradientBrush brushBack = new LinearGradientBrush(new System.Drawing.Point(0, 0), new System.Drawing.Point(0, this.Height), System.Drawing.Color.White, System.Drawing.Color.FromArgb(228, 228, 240)))
        using (System.Drawing.Pen penBorder = new System.Drawing.Pen(System.Drawing.Color.FromArgb(118, 118, 118)))
        {
            e.Graphics.FillRectangle(brushBack, rb);
            e.Graphics.DrawRectangle(penBorder, rb);
        }

        // Draw Text
        using (System.Drawing.SolidBrush brushText = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 50, 50)))
        {
            // Draw Title
            using (System.Drawing.Font font = new System.Drawing.Font("Tahoma", 9, System.Drawing.FontStyle.Bold))
            {
                e.Graphics.DrawString(this._strTitle, font, brushText, PAD, PAD);
            }

            // Draw Description
            System.Drawing.RectangleF rectDesc = new System.Drawing.RectangleF(PAD, PAD + 16, this.MinimumSize.Width - PAD * 2, this.MinimumSize.Height);
            // The description box starts 16 pixels below the title row and takes its width from
            // MinimumSize, which AutoSize keeps equal to Size. With no title, the box moves up to
            // the top padding.
            if (string.IsNullOrEmpty(this._strTitle))
            {
                rectDesc.Y = PAD;
            }
            // The image sits at the left under the title row. The description is therefore shifted
            // right by the image width plus 3 and narrowed by the image width plus PAD.
            if (this._bmpImage != null)
            {
                // Draw Image
                rectDesc.X += _bmpImage.Width + 3;
                rectDesc.Width -= _bmpImage.Width + PAD;
                e.Graphics.DrawImage(this._bmpImage, PAD, 16 + PAD);
            }

            using (System.Drawing.Font font = new System.Drawing.Font("Tahoma", 8))
            {
                // Drawing into a rectangle wraps the description to the box width.
                e.Graphics.DrawString(this._strDescription, font, brushText, rectDesc);
            }
        }
    }
    #endregion

    #region " Methods "

    /// <summary>Calculates the height based on the width, title, description, etc.</summary>
    public void AutoSize()
    {
        // A floor of -1 never exceeds a computed width, so only the content decides the size.
        this.AutoSize(-1);
    }

    public void AutoSize(int ParentSize)
    {
        // Set Default Size: 50,50
        System.Drawing.Size newSize = new System.Drawing.Size(PAD * 2 + 38, PAD * 2 + 38);
        // Has Description
        if (!string.IsNullOrEmpty(this._strDescription))
        {
            // With a description, the base width starts at 200; the height set here is later
            // replaced by the measured title height.
            newSize = new System.Drawing.Size(200, PAD * 2 + 38);
        }
        // Has Image
        if (this._bmpImage != null)
        {
            newSize.Width += _bmpImage.Width;
        }

        // A caller's width, such as the target control's width, acts as a minimum width.
        if (newSize.Width < ParentSize)
        {
            newSize.Width = ParentSize;
        }

        // Has Title
        using (System.Drawing.Font font = new System.Drawing.Font("Tahoma", 9, System.Drawing.FontStyle.Bold))
        {
            // With no title, a width of 50 and a height of 0 are used instead of a measurement, so
            // the height becomes just the two pads.
            System.Drawing.Size sizeTitle = new System.Drawing.Size(50, 0);
            if (!string.IsNullOrEmpty(this._strTitle))
            {
                sizeTitle = TextRenderer.MeasureText(this._strTitle, font);
            }

            sizeTitle.Width += PAD * 2;
            if (newSize.Width < sizeTitle.Width)
            {
                newSize.Width = sizeTitle.Width;
            }

            // Height is reset rather than added to, so it now counts only the title row and its
            // padding. Example: a title measured at 60x14 gives width 72, which stays below the
            // 200 base, and height 26.
            newSize.Height = sizeTitle.Height + PAD * 2;
        }

        // Has Description
        if (!string.IsNullOrEmpty(this._strDescription))
        {
            // Any description gets at least 255 pixels of width.
            if (newSize.Width < 255)
            {
                newSize.Width = 255;
            }
            using (System.Drawing.Font font = new System.Drawing.Font("Tahoma", 8))
            {
                using (System.Drawing.Graphics graphics = this.CreateGraphics())
                {
                    // Draw Text
                    System.Drawing.SizeF sizeDesc;
                    // Measures the wrapped height at the width left after padding, and after the
                    // image column when there is one. This matches the width of the box the paint
                    // handler draws into.
                    if (this._bmpImage != null)
                    {
                        // If there is an image, I need to make sure the text isn't drawn over it.
                        sizeDesc = graphics.MeasureString(this._strDescription, font, newSize.Width - PAD * 3 - _bmpImage.Width);
                    }
                    else
                    {
                        sizeDesc = graphics.MeasureString(this._strDescription, font, newSize.Width - PAD * 2);
                    }
                    // Continuing the example: a description wrapped at 243 pixels that measures 26
                    // high brings the height to 26 + 26 + 6 = 58, for a final size of 255x58.
                    newSize.Height += (int)sizeDesc.Height + PAD;
                }
            }
        }

        // Image Padding
        if (this._bmpImage != null)
        {
            // The image must fit vertically, so the height is at least the image height plus 28.
            if (newSize.Height < _bmpImage.Height + PAD_IMG)
            {
                newSize.Height = _bmpImage.Height + PAD_IMG;
            }

            if (newSize.Width < _bmpImage.Width + PAD_IMG)
            {
                // When the panel is too narrow, the image width is added to the current width
                // rather than replacing it.
                newSize.Width = _bmpImage.Width + newSize.Width + PAD_IMG;
            }
        }

        // Setting the minimum and maximum to the same value locks the size, so layout cannot
        // stretch or shrink the panel.
        this.MinimumSize = newSize;
        this.MaximumSize = newSize;
        this.Size = newSize;
    }
    #endregion

    #region " Windows Form Designer generated code "

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            components.Dispose();
        }
        try
        { base.Dispose(disposing); }
        catch { }
    }

    /// <summary>Required method for Designer support.</summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        //
        // SuperTipContent
        //
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.DoubleBuffered = true;
        this.MinimumSize = new System.Drawing.Size(300, 32);
        this.Name = "SuperTipContent";
        this.Size = new System.Drawing.Size(300, 120);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.SuperTipContent_Paint);
        this.ResumeLayout(false);

    }
    #endregion
}
