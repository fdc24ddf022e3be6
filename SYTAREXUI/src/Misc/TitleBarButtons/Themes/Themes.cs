/*
 * Theme classes that size and colour custom title-bar buttons for a form. Styled and XPStyle
 * override ThemeBase values and compute each one lazily: the first read fills a field, using
 * Size.Empty or Color.Empty to mean "not yet computed", and later reads return that cached value.
 * ThemeFactory always hands out a MikeAero for the form, so none of these classes is chosen there.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.TitleBarButtons.Themes
{
    internal class Standard : ThemeBase
    {
        public Standard(Form form) : base(form) { }
    }

    internal class Styled : ThemeBase
    {
        public Styled(Form form) : base(form) { }

        public override Color BackColor
        {
            get { return Color.Transparent; }
        }

        public override Size FrameBorder
        {
            get
            {
                // The result is fixed on first read and cached, so a later change to the form's
                // border style does not change it.
                if (this.frameBorder == Size.Empty)
                {
                    if (this.form.FormBorderStyle == FormBorderStyle.Sizable ||
                        this.form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    {
                        // Sizable borders grow the system frame border by 1 each way; if
                        // FrameBorderSize were 4x4 this stores 5x5.
                        this.frameBorder = new Size(
                            SystemInformation.FrameBorderSize.Width + 1,
                            SystemInformation.FrameBorderSize.Height + 1);
                    }
                    else
                    {
                        // Other border styles use the 3D border size plus 2 each way instead.
                        this.frameBorder = new Size(
                            SystemInformation.Border3DSize.Width + 2,
                            SystemInformation.Border3DSize.Height + 2);
                    }
                }
                return this.frameBorder;
            }
        }

        public override Size SystemButtonSize
        {
            get
            {
                if (this.systemButtonSize == Size.Empty)
                {
                    // Toolbar windows start from the base size, which is made 2 taller and 1
                    // narrower. Other windows shrink the system caption button by 2 each way, so
                    // 25x18 would become 23x16.
                    if (base.IsToolbar)
                    {
                        Size size = base.SystemButtonSize;
                        size.Height += 2; size.Width--;
                        this.systemButtonSize = size;
                    }
                    else
                    {
                        Size size = SystemInformation.CaptionButtonSize;
                        size.Height -= 2; size.Width -= 2;
                        this.systemButtonSize = size;
                    }
                }
                return this.systemButtonSize;
            }
        }
    }

    internal class ThemeFactory
    {
        private readonly Form form;

        public ThemeFactory(Form form)
        {
            this.form = form;
        }

        public ITheme GetTheme()
        {
            // Ignores the form's border style and never returns Standard, Styled or XPStyle.
            return new MikeAero(this.form);
        }
    }

    internal class XPStyle : Styled
    {
        public XPStyle(Form form) : base(form) { }

        public override Color BackColor
        {
            get
            {
                if (this.backColor == Color.Empty)
                    this.backColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                return this.backColor;
            }
        }

        public override Size FrameBorder
        {
            get
            {
                // On first read, base.FrameBorder still sees the shared field as empty, so it
                // fills it with the Styled value. This line then overwrites it 2 wider, so 5x5
                // becomes 7x5, and both getters return 7x5 afterwards.
                if (this.frameBorder == Size.Empty)
                    this.frameBorder = new Size(base.FrameBorder.Width + 2, base.FrameBorder.Height);
                return this.frameBorder;
            }
        }
    }
}
