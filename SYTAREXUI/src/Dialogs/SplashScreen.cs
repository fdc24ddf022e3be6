using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.UI.Dialogs
{
    /// <summary>
    /// A start-up splash form; HideSplash closes any that is open, e.g. before a dialog that must
    /// not sit behind it.
    /// </summary>
    public class SplashScreen : Form
    {
        public static void HideSplash()
        {
            foreach (SplashScreen splash in Application.OpenForms.OfType<SplashScreen>().ToList())
                splash.Close();
        }
    }
}
