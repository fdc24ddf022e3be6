using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.TitleBarButtons.Themes
{
    /// <summary>
    /// Title-bar sizes and colour from the system metrics for the form's border style; each value
    /// is cached in its field on first read, Size.Empty or Color.Empty meaning not yet read.
    /// </summary>
    internal class ThemeBase : ITheme
    {
        protected readonly Form form;
        protected Size frameBorder = Size.Empty;
        protected Color backColor = Color.Empty;
        protected Size systemButtonSize = Size.Empty;

        public ThemeBase(Form form)
        {
            this.form = form;
        }

        protected bool IsToolbar
        {
            get { return form.FormBorderStyle == FormBorderStyle.FixedToolWindow || form.FormBorderStyle == FormBorderStyle.SizableToolWindow; }
        }

        public virtual Color BackColor
        {
            get
            {
                if (backColor == Color.Empty)
                    backColor = Color.FromKnownColor(KnownColor.Control);
                return backColor;
            }
        }

        public virtual Point ButtonOffset
        {
            get { return Point.Empty; }
        }

        /// <summary>The system buttons: close, with minimize and maximize or help beside it.</summary>
        public virtual Size ControlBoxSize
        {
            get
            {
                int n = !form.ControlBox ? 0 : IsToolbar ? 1 : form.MinimizeBox || form.MaximizeBox ? 3 : form.HelpButton ? 2 : 1;
                return new Size(n * SystemButtonSize.Width, SystemButtonSize.Height);
            }
        }

        public virtual Size FrameBorder
        {
            get
            {
                if (frameBorder == Size.Empty)
                    frameBorder = form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow
                        ? SystemInformation.FrameBorderSize : SystemInformation.FixedFrameBorderSize;
                return frameBorder;
            }
        }

        public virtual bool IsDisplayed
        {
            get { return form.FormBorderStyle != FormBorderStyle.None; }
        }

        public virtual Size SystemButtonSize
        {
            get
            {
                if (systemButtonSize == Size.Empty)
                    systemButtonSize = IsToolbar ? SystemInformation.ToolWindowCaptionButtonSize : SystemInformation.CaptionButtonSize;
                return systemButtonSize;
            }
        }
    }

    /// <summary>Aero glass frame: the buttons are drawn on the glass, so the back colour is transparent.</summary>
    internal class MikeAero : ThemeBase
    {
        public MikeAero(Form form) : base(form) { }

        public override Color BackColor
        {
            get { return Color.Transparent; }
        }
    }
}
