/*
 * Keeps application settings and window layout between runs by passing a name, a value and a
 * subkey to sytarexRegistry. sytarexRegistryAppSetting puts every value under the "Settings"
 * subkey. sytarexRegistryFormSettings uses one subkey per form, "FormSettings\<form name>", for
 * position, size and window state. Restoring a form falls back to its current values, turns stored
 * text into integers with SafeDataCaster.ToInt, and then pulls the window back onto a screen if it
 * lies off every monitor.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// Every call uses the fixed subkey "Settings", so callers pass only a name and a value.
    /// </summary>
    public class sytarexRegistryAppSetting
    {

        public void Save(string Name, string Value)
        {
            sytarexRegistry.SaveSetting(Name, Value, "Settings");
        }

        public string Load(string Name)
        {
            return this.Load(Name, "");
        }
        public string Load(string Name, string DefaultValue)
        {
            return sytarexRegistry.LoadSetting(Name, DefaultValue, "Settings");
        }

        public bool SettingExists(string Name)
        {
            return sytarexRegistry.SettingExists(Name, "Settings");
        }

        public void SaveBool(string Name, bool Value)
        {
            sytarexRegistry.SaveSettingBool(Name, Value, "Settings");
        }

        public bool LoadBool(string Name)
        {
            return sytarexRegistry.LoadSettingBool(Name, false, "Settings");
        }

        public bool LoadBool(string Name, bool Default)
        {
            return sytarexRegistry.LoadSettingBool(Name, Default, "Settings");
        }

        public int LoadInt(string Name, int Default = 0)
        {
            return sytarexRegistry.LoadSettingInt(Name, Default, "Settings");
        }

        public void SaveInt(string Name, int Value)
        {
            sytarexRegistry.SaveSettingInt(Name, Value, "Settings");
        }

    }

    public class sytarexRegistryFormSettings
    {
        /// <summary>
        /// The title is sytarexRegistry.ProductName, with " - " and
        /// sytarexRegistry.ProductVersion appended when Version is true.
        /// </summary>
        public void InitMainForm(Form theForm, bool Version)
        {
            string T = sytarexRegistry.ProductName;
            if (Version)
            {
                T += " - " + sytarexRegistry.ProductVersion;
            }
            theForm.Text = T;
        }


        public void Save(Form theForm)
        {
            string RegKey = "FormSettings\\" + theForm.Name;
            // Position and size are stored only in the Normal state, so the bounds of a maximised
            // or minimised window never replace the last normal ones.
            if (theForm.WindowState == FormWindowState.Normal)
            {
                sytarexRegistry.SaveSetting("Left", theForm.Left.ToString(), RegKey);
                sytarexRegistry.SaveSetting("Top", theForm.Top.ToString(), RegKey);
                this.SaveSize(theForm);
            }
            sytarexRegistry.SaveSetting("WindowState", ((int)theForm.WindowState).ToString(), RegKey);
        }

        /// <summary>
        /// FormName lets a caller store the size under another form's key; an empty name falls back
        /// to theForm.Name.
        /// </summary>
        public void SaveSize(Form theForm, string FormName = "")
        {
            if (FormName.Length == 0) FormName = theForm.Name;
            string RegKey = "FormSettings\\" + FormName;
            sytarexRegistry.SaveSetting("Width", theForm.Width.ToString(), RegKey);
            sytarexRegistry.SaveSetting("Height", theForm.Height.ToString(), RegKey);
        }

        public void Load(Form theForm)
        {
            string RegKey = "FormSettings\\" + theForm.Name;
            // The current position is passed as the fallback, and text that does not parse as an
            // integer becomes 0 through SafeDataCaster.ToInt.
            theForm.Left = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Left", theForm.Left.ToString(), RegKey), 0);
            theForm.Top = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Top", theForm.Top.ToString(), RegKey), 0);
            // Size is restored only for MDI containers and resizable borders, so fixed-size
            // dialogs keep their designed size.
            if (theForm.IsMdiContainer || theForm.FormBorderStyle == FormBorderStyle.Sizable || theForm.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                this.LoadSize(theForm);
            }

            // This runs after position and size are set because the screen check uses the final
            // Bounds.
            this.MakeFormVisible(theForm);
            theForm.WindowState = (FormWindowState)SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("WindowState", ((int)theForm.WindowState).ToString(), RegKey), 0);
        }

        public void LoadSize(Form theForm, string FormName = "")
        {
            if (FormName.Length == 0) FormName = theForm.Name;
            string RegKey = "FormSettings\\" + FormName;
            theForm.Width = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Width", theForm.Width.ToString(), RegKey), 0);
            theForm.Height = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Height", theForm.Height.ToString(), RegKey), 0);
            theForm.Opacity = 1.0;
        }

        /// <summary>
        /// When the bounds overlap no screen at all, the form moves to the primary screen's
        /// top-left corner.
        /// </summary>
        private void MakeFormVisible(Form theForm)
        {
            bool On = false;
            //check if intersects onto any screen
            foreach (Screen m in Screen.AllScreens)
            {
                if (m.Bounds.IntersectsWith(theForm.Bounds))
                    On = true;
            }
            if (!On)
                theForm.SetDesktopLocation(Screen.PrimaryScreen.Bounds.Left, Screen.PrimaryScreen.Bounds.Top);
            // Opacity is forced to 1.0 here as in LoadSize, so a form ends fully opaque whether or
            // not its size was restored.
            theForm.Opacity = 1.0;
        }

        /// <summary>
        /// Returns the first screen in Screen.AllScreens that the form touches, not the one it
        /// overlaps most, or null when it touches none.
        /// </summary>
        public static Screen GetFormScreen(Form theForm)
        {
            //check if intersects onto any screen
            foreach (Screen m in Screen.AllScreens)
            {
                if (m.Bounds.IntersectsWith(theForm.Bounds))
                    return m;
            }
            return null;
        }

        public void SaveConstituentValues(Form theForm)
        {
            SaveControlsConstituentValues(theForm, "FormSettings");
        }

        /// <summary>
        /// Recurses depth-first, and each container adds its name to the key. A TextBox txtName in
        /// panel pnlA of form frmMain is stored as "txtName.Text" under
        /// "FormSettings\frmMain\pnlA". The form's own controls share the key of Left, Top and
        /// size; the ".Text" and ".Checked" suffixes keep the names apart.
        /// </summary>
        void SaveControlsConstituentValues(Control theControl, string SubKey)
        {
            string RegKey = SubKey + "\\" + theControl.Name;
            foreach (Control c in theControl.Controls)
            {
                try
                {
                    // An exception in one subtree is swallowed, so the remaining siblings are
                    // still saved.
                    SaveControlsConstituentValues(c, RegKey);
                }
                catch {}

                if (c is TextBox) sytarexRegistry.SaveSetting(c.Name + ".Text", c.Text, RegKey);
                if (c is CheckBox) sytarexRegistry.SaveSettingBool(c.Name + ".Checked", ((CheckBox)c).Checked, RegKey);
                if (c is RadioButton) sytarexRegistry.SaveSettingBool(c.Name + ".Checked", ((RadioButton)c).Checked, RegKey);
            }
        }

        public void LoadConstituentValues(Form theForm)
        {
            LoadControlsConstituentValues(theForm, "FormSettings");
        }
        /// <summary>
        /// It must build the same key path as SaveControlsConstituentValues, so renaming a control
        /// or moving it into another container leaves its stored value unread.
        /// </summary>
        void LoadControlsConstituentValues(Control theControl, string SubKey)
        {
            string RegKey = SubKey + "\\" + theControl.Name;
            foreach (Control c in theControl.Controls)
            {
                try
                {
                    LoadControlsConstituentValues(c, RegKey);
                }
                catch {}

                // Each control's current value is the fallback, so a control with nothing stored
                // keeps its existing value.
                if (c is TextBox) c.Text = sytarexRegistry.LoadSetting(c.Name + ".Text", c.Text, RegKey);
                if (c is CheckBox) ((CheckBox)c).Checked = sytarexRegistry.LoadSettingBool(c.Name + ".Checked", ((CheckBox)c).Checked, RegKey);
                if (c is RadioButton) ((RadioButton)c).Checked = sytarexRegistry.LoadSettingBool(c.Name + ".Checked", ((RadioButton)c).Checked, RegKey);
            }
        }

    }
}
