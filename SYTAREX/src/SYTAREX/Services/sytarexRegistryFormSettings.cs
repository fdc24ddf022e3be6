/*
 * Persists a form's position, size and window state, and the contents of its text boxes, check
 * boxes and radio buttons, through sytarexRegistry settings keyed under "FormSettings\\" plus the
 * form name. Save pairs with Load, and SaveConstituentValues pairs with LoadConstituentValues.
 * Each load passes the control's current value as the default, so a missing setting leaves that
 * value unchanged. After loading, a form whose bounds touch no attached screen is moved onto the
 * primary screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SYTAREX.Services
{
public class sytarexRegistryFormSettings
{
	     /// <summary>
	     /// Sets the caption to the product name, and adds " - " and the product version when
	     /// Version is true.
	     /// </summary>
	     public void InitMainForm(Form theForm, bool Version)
	     {
	          string sTitle = sytarexRegistry.ProductName;
	          if(Version) sTitle+=" - "+sytarexRegistry.ProductVersion;

	          theForm.Text = sTitle;
	     }
	     
	     public void Save(Form theForm)
	     {
          string SubKey = "FormSettings\\"+theForm.Name;
          // Position and size are stored only in the Normal state, so a maximized or minimized
          // form keeps its last normal bounds. The window state itself is stored every time, as
          // its integer value.
          if(theForm.WindowState == FormWindowState.Normal)
          {
	               sytarexRegistry.SaveSetting("Left", theForm.Left.ToString(), SubKey);
               sytarexRegistry.SaveSetting("Top", theForm.Top.ToString(), SubKey);

               
               SaveSize(theForm);
          }
          
          sytarexRegistry.SaveSetting("WindowState", ((int)theForm.WindowState).ToString(), SubKey);
            
	     }
	     /// <summary>
	     /// An empty FormName falls back to the form's own Name, so a caller can pass another name
	     /// to store the size under a different key.
	     /// </summary>
	     public void SaveSize(Form theForm, string FormName = "")
	     {
	          if(FormName.Length == 0) FormName = theForm.Name;
	          
          string SubKey = "FormSettings\\"+FormName;
          sytarexRegistry.SaveSetting("Width", theForm.Width.ToString(), SubKey);
          sytarexRegistry.SaveSetting("Height", theForm.Height.ToString(), SubKey);

	     }


	     public void Load(Form theForm)
	     {
          string SubKey = "FormSettings\\" + theForm.Name;

          // The current Left and Top serve as defaults. ToInt turns stored text that is not a
          // whole number into 0.
          theForm.Left = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Left", theForm.Left.ToString(), SubKey));
          theForm.Top = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Top", theForm.Top.ToString(), SubKey));
          

          // Size is restored only for MDI containers and resizable borders, so fixed-size forms
          // keep their designed size.
          if(theForm.IsMdiContainer || theForm.FormBorderStyle == FormBorderStyle.Sizable || theForm.FormBorderStyle == FormBorderStyle.Sizable || theForm.FormBorderStyle == FormBorderStyle.SizableToolWindow)
          {
               LoadSize(theForm);
          }


          MakeFormVisible(theForm);
	     }
	     


	     public void LoadSize(Form theForm, string FormName = "")
	     {
	          if(FormName.Length == 0) FormName = theForm.Name;

          string SubKey = "FormSettings\\" + FormName;

          theForm.Width = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Width", theForm.Width.ToString(), SubKey));
          theForm.Height = SafeDataCaster.ToInt(sytarexRegistry.LoadSetting("Height", theForm.Height.ToString(), SubKey));
          theForm.Opacity = 1;
	     }
	     
	     
	     /// <summary>
	     /// Checks every screen for overlap with the form. If none intersects, for instance after a
	     /// monitor is removed, the form moves to the primary screen's top-left corner.
	     /// </summary>
	     private void MakeFormVisible(Form theForm)
	     {
          bool bOnline = false;
          foreach ( Screen onScreen in Screen.AllScreens )
          {
               Rectangle Intersection = onScreen.Bounds;
               if(Intersection.IntersectsWith(theForm.Bounds)) bOnline = true;
		     }
          
		     if(!bOnline)
		     {
               theForm.SetDesktopLocation(Screen.PrimaryScreen.Bounds.Left, Screen.PrimaryScreen.Bounds.Top);
		     }
		     
		     theForm.Opacity = 1;
	     }
	     


	     /// <summary>
	     /// Returns the first screen in Screen.AllScreens order that the form overlaps, or null
	     /// when the form lies off every screen.
	     /// </summary>
	     public static Screen GetFormScreen(Form theForm)
	     {
          foreach ( Screen onScreen in Screen.AllScreens )
          {
               if(onScreen.Bounds.IntersectsWith(theForm.Bounds)) return onScreen;
		     }
		          
		     return null;
	     }
     
     

	     public void SaveConstituentValues(Form theForm)
	     {
               SaveControlsConstituentValues(theForm, "FormSettings");
	     }


     
           /// <summary>
           /// Each level appends the container's name, so the key path mirrors the control tree: a
           /// text box inside panel1 is stored under FormSettings\\MainForm\\panel1. Renaming a
           /// container moves its children's values to a new key.
           /// </summary>
           void SaveControlsConstituentValues(Control theControl, string SubKey)
           {
               SubKey += "\\"+theControl.Name;
               foreach(Control c in theControl.Controls)
               {
                    // An exception in one child subtree is swallowed, so its remaining siblings
                    // are still saved.
                    try
                    {
                         SaveControlsConstituentValues(c, SubKey );
                    }
                    catch{}

               
                    if(c is TextBox)
                    {
                         sytarexRegistry.SaveSetting(c.Name+".Text", c.Text, SubKey );
                    }
                    if(c is CheckBox)
                    {
                         sytarexRegistry.SaveSettingBool(c.Name+".Checked", ((CheckBox)c).Checked, SubKey );
                    }
                    if(c is RadioButton)
                    {
                         sytarexRegistry.SaveSettingBool(c.Name+".Checked", ((RadioButton)c).Checked, SubKey );
                    }
               }
               
           }


		    public void LoadConstituentValues(Form theForm)
		    {
               LoadControlsConstituentValues(theForm, "FormSettings");
		     }

		     /// <summary>
		     /// Walks the tree exactly as the save does, so stored keys match only while control
		     /// names and nesting stay the same.
		     /// </summary>
		     void LoadControlsConstituentValues(Control theControl, string SubKey)
		     {
		          SubKey += "\\"+theControl.Name;
		          foreach(Control c in theControl.Controls)
		          {
		               try
		               {
                         LoadControlsConstituentValues(c, SubKey );
		               }
		               catch{}
		               
                     if(c is TextBox)
                     {
                          c.Text = sytarexRegistry.LoadSetting(c.Name+".Text", c.Text, SubKey );
                     }
                     if(c is CheckBox)
                     {
                          ((CheckBox)c).Checked = sytarexRegistry.LoadSettingBool(c.Name+".Checked", ((CheckBox)c).Checked, SubKey );
                     }
                     if(c is RadioButton)
                     {
                          ((RadioButton)c).Checked = sytarexRegistry.LoadSettingBool(c.Name+".Checked", ((RadioButton)c).Checked, SubKey );
                    }


                    
		          }
		     }

		     
}

}
