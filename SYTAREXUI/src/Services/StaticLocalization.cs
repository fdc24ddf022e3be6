/*
 * A static front end over one shared sytarexLocalization instance, to which every method
 * forwards. Locales loaded through LoadLocale or LoadLocaleXML are therefore the ones later used
 * by LocalizeControls, LocalizeComponents and GetLocalizedString. The control overloads do nothing
 * while IsInDesignMode reports true, and they ignore a null parent.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.UI.Services
{
   public static class StaticLocalization
    {
        private static sytarexLocalization _srvLocalize = new sytarexLocalization();
        /// <summary>
        /// Public mutable field shared by the whole process; it starts as Metric.
        /// </summary>
        public static UnitsSystems UnitSystem = UnitsSystems.Metric;

        public static string[] AvailableLocales()
        {
            return _srvLocalize.AvailableLocales();
        }


        public static void LoadLocale(string LocaleFile, string LocaleID)
        {
            _srvLocalize.LoadLocale(LocaleFile, LocaleID);
        }

        public static void LoadLocaleXML(string LocaleXML, string LocaleID)
        {
            _srvLocalize.LoadLocaleXML(LocaleXML, LocaleID);
        }

        public static void LocalizeControls(System.Windows.Forms.Form Form, object ToolTipProvider = null)
        {
            if (IsInDesignMode()) return;
            _srvLocalize.LocalizeControls(Form, ToolTipProvider);
        }

        public static bool IsInDesignMode()
        {
            // Design mode is judged by whether the executing assembly's file path contains the
            // text VisualStudio.
            return System.Reflection.Assembly.GetExecutingAssembly().Location.Contains("VisualStudio");
        }

        public static void LocalizeControls(System.Windows.Forms.Control Parent, object ToolTipProvider = null)
        {
            if (Parent == null) return;
            if (IsInDesignMode()) return;
            _srvLocalize.LocalizeControls(Parent, ToolTipProvider);
        }

        public static void LocalizeComponents(System.ComponentModel.IContainer Parent)
        {
            // Unlike the control overloads, this makes no design-mode check.
            _srvLocalize.LocalizeComponents(Parent);
        }

        public static string GetLocalizedString(string Source)
        {
            return _srvLocalize.GetLocalizedString(Source);
        }

        /// <summary>
        /// Exposes a form's protected DesignMode property so code outside the class can read it.
        /// </summary>
        public class FormDesignMode : System.Windows.Forms.Form
        {
            public bool InDesignMode
            {
                get { return this.DesignMode; }
            }
        }

        public class ControlDesignMode : System.Windows.Forms.Control
        {
            public bool InDesignMode
            {
                get { return this.DesignMode; }
            }
        }
    }
}
