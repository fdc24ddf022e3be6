/*
 * Loads string tables from a locale XML document and applies them to a Windows Forms UI.
 * LoadLocale reads a file and hands its text to LoadLocaleXML. LoadLocaleXML fills a shared
 * ID-to-string dictionary, first from the locale named by the root's Default attribute and then
 * from the requested locale, so requested entries override defaults. LocalizeControls and
 * LocalizeComponents walk controls, tool strips, menus, grids and galleries. Each text goes
 * through GetLocalizedString, which replaces "$ID fallback" markers with dictionary entries. If
 * nothing is loaded, every marker falls back to its inline text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using SYTAREX.UI.Controls;

namespace SYTAREX.UI.Services
{
    public class sytarexLocalization
    {
        /// <summary>
        /// Accumulates across loads: entries are added or overwritten but never cleared, so a
        /// second LoadLocaleXML call layers over the strings already present.
        /// </summary>
        Dictionary<String, String> astrStrings = new Dictionary<string, string>();
        /// <summary>
        /// Kept after loading so AvailableLocales can query it; each LoadLocaleXML call replaces
        /// its contents.
        /// </summary>
        XmlDocument               doc         = new XmlDocument();

        /// <summary>
        /// Font family name taken from the active locale's Default attribute; while empty,
        /// LocalizeControl leaves fonts untouched, and it keeps its previous value when the
        /// requested locale is not found.
        /// </summary>
        String mstrFont = "";

        public sytarexLocalization() { }
        public sytarexLocalization(String LocaleFile, String LocaleID)
        {
            LoadLocale(LocaleFile, LocaleID);
        }

        public void LoadLocale(String LocaleFile, String LocaleID)
        {
           String mstrLocale;
           using (StreamReader reader = File.OpenText(LocaleFile))
               mstrLocale = reader.ReadToEnd();
            
            LoadLocaleXML(mstrLocale, LocaleID);
        }
        public void LoadLocaleXML(String LocaleXML, String LocaleID)
        {
            // A null resolver stops the parser from fetching external DTDs or entities referenced
            // by the locale text.
            doc.XmlResolver = null;
            doc.LoadXml(LocaleXML);

            // The document element is taken as the root element; a leading XML declaration or
            // comment is skipped.
            XmlElement mxLocale = doc.DocumentElement;
            String Default = mxLocale.GetAttribute("Default");

            // The default locale is loaded first so the requested locale only needs the strings it
            // changes; LoadLocaleNode reads this node's children directly, so a Locale whose ID
            // matches the root's Default attribute is expected to exist, at any depth given the //
            // prefix.
            LoadLocaleNode(mxLocale.SelectSingleNode("//Locale[@ID='" + Default + "']"));

            XmlElement mxActiveLocale = (XmlElement)mxLocale.SelectSingleNode("//Locale[@ID='" + LocaleID + "']");

            // An unknown LocaleID leaves only the default strings loaded.
            if (mxActiveLocale == null)
                return;

            mstrFont = mxActiveLocale.GetAttribute("Default");

            LoadLocaleNode(mxActiveLocale);
        }
        void LoadLocaleNode(XmlNode Parent)
        {
            // Recurses through every descendant in document order, so String elements nested at
            // any depth are picked up and a later String with the same ID overwrites an earlier
            // one; each needs both ID and Value attributes.
            foreach (XmlNode mx in Parent.ChildNodes)
            {
                if (mx.Name == "String")
                {
                    String mstrID = mx.Attributes.GetNamedItem("ID").Value;

                    if (astrStrings.ContainsKey(mstrID))
                        astrStrings[mstrID] = mx.Attributes.GetNamedItem("Value").Value;
                    else
                        astrStrings.Add(mstrID, mx.Attributes.GetNamedItem("Value").Value);
                }

                LoadLocaleNode(mx);
            }
        }

        public String[] AvailableLocales()
        {
            List<String> astrLocales = new List<string>();
            
            // Lists the ID of every Locale element in document order; a document must have been
            // loaded first because DocumentElement is read directly.
            foreach (XmlNode mx in doc.DocumentElement.SelectNodes("//Locale")) 
                astrLocales.Add(mx.Attributes.GetNamedItem("ID").Value);

            return astrLocales.ToArray();
        }

        public String GetString(String ID)
        {
            // Values are trimmed on the way out; an unknown ID gives an empty string, which
            // GetLocalizedString treats as not found.
            if (astrStrings.ContainsKey(ID))
                return astrStrings[ID].Trim();
            else
                return "";
        }

        public void LocalizeControls(Form form, object ToolTipProvider = null)
        {
            if (form == null)
                return;

            if (StaticLocalization.IsInDesignMode())
                return;
            
            // Layout is suspended while texts and fonts change so the form lays out once at the
            // end rather than after each change.
            form.SuspendLayout();

            LocalizeControls((Control)form, ToolTipProvider);

            form.ResumeLayout();
        }

        public void LocalizeControls(Control Parent, object ToolTipProvider = null)
        {
            if (Parent == null)
                return;

            if (StaticLocalization.IsInDesignMode())
                return;
            
            // An exception anywhere below ends localization of the rest of this subtree, since the
            // catch swallows it.
            try
            {
                // The parent itself is always localized, and the type checks below are not
                // exclusive: a ContextMenuStrip is also a ToolStrip, so its items pass through
                // both LocalizeToolStrip and LocalizeContextMenuStrip.
                LocalizeControl(Parent , ToolTipProvider);

                if (Parent is SYTAREX.UI.Plastic.Gallery.GalleryDropDown )
                    LocalizeGalleryDropDown((SYTAREX.UI.Plastic.Gallery.GalleryDropDown)Parent, ToolTipProvider);

                if (Parent is ToolStrip)
                    LocalizeToolStrip((ToolStrip)Parent, ToolTipProvider);
                
                if (Parent is ContextMenuStrip)
                    LocalizeContextMenuStrip((ContextMenuStrip)Parent, ToolTipProvider);

                if (Parent is DataGridView)
                    LocalizeDataGridView((DataGridView)Parent, ToolTipProvider);

                foreach (Control C in Parent.Controls)
                {
                    // A skipped ILocalize child takes its whole subtree with it; none of its
                    // children are visited here.
                    if (C is ILocalize)
                        continue;   // don't localize because the control will do its own

                    LocalizeControls(C, ToolTipProvider);
                }
            }
            catch { }
        }

        public void LocalizeComponents(System.ComponentModel.IContainer Parent)
        {
            if (Parent == null)
                return;

            if (StaticLocalization.IsInDesignMode())
                return;
            
            try
            {
                // Non-visual components are included; Controls get the full tree walk without a
                // tooltip provider, and ILocalize components localize themselves.
                foreach (object mx in Parent.Components)
                {
                    if (mx is Control)
                        LocalizeControls((Control)mx, null);

                    if (mx is ILocalize)
                        (mx as ILocalize).Localize(this);
                }
            }
            catch { }
        }

        /// <summary>
        /// For "$BTN_OK OK", IndexOf(" ") is 7, Substring(1, 7) gives "BTN_OK " and Trim gives
        /// "BTN_OK"; if that ID is unknown, the text after the first space, "OK", is returned. For
        /// "$BTN_OK" with no space and no entry, IndexOf is -1, so Substring(0) returns the whole
        /// marker.
        /// </summary>
        public String GetLocalizedString(String Source)
        {
            if (string.IsNullOrWhiteSpace(Source))
                return Source;

            String Result = Source;
            
            // Localized text no longer starts with $, so walking the same controls again leaves
            // them unchanged unless a translation itself starts with $.
            if (Source.StartsWith("$"))
            {
                String mstrID = "";

                if (!Source.Contains(" "))
                    mstrID = Source.Substring(1);
                else
                    mstrID = Source.Substring(1, Source.IndexOf(" ")).Trim();

                Result = GetString( mstrID );

                // The fallback is returned without TrimCRLF, unlike a found string or unmarked
                // text.
                if ( Result.Length == 0 )
                    return Source.Substring(Source.IndexOf(" ") + 1).Trim();
            }

            return Result.TrimCRLF();
        }

        void LocalizeToolStrip(ToolStrip strip, object ToolTipProvider)
        {
            // Only item texts are localized here, not tooltips; a ToolStripDropDownButton matches
            // both checks below, so its menu is reached through its DropDown control and again
            // through its DropDownItems.
            foreach (ToolStripItem mx in strip.Items)
            {
                mx.Text = GetLocalizedString(mx.Text);

                if (mx is ToolStripDropDownButton)
                    LocalizeToolStripDropDownButton((ToolStripDropDownButton)mx, ToolTipProvider);
                if (mx is ToolStripDropDownItem)
                    LocalizeToolStripDropDownItem((ToolStripDropDownItem)mx, ToolTipProvider);
            }
        }
        void LocalizeContextMenuStrip(ContextMenuStrip menu, object ToolTipProvider)
        {
            foreach(ToolStripItem mx in menu.Items)
            {
                mx.Text = GetLocalizedString(mx.Text);
                mx.ToolTipText = GetLocalizedString(mx.ToolTipText);
               
                if (mx is ToolStripMenuItem)
                    LocalizeToolStripDropDownItem((ToolStripMenuItem)mx, ToolTipProvider);
            }
        }


        /// <summary>
        /// Descends only through ToolStripMenuItem children, covering submenus of any depth; other
        /// item types get their text and tooltip but no descent.
        /// </summary>
        void LocalizeToolStripDropDownItem(ToolStripDropDownItem menu, object ToolTipProvider)
        {
            foreach (ToolStripItem mx in menu.DropDownItems)
            {
                mx.Text = GetLocalizedString(mx.Text);
                mx.ToolTipText = GetLocalizedString(mx.ToolTipText);

                if (mx is ToolStripMenuItem)
                    LocalizeToolStripDropDownItem((ToolStripMenuItem)mx, ToolTipProvider);
            }
        }

        void LocalizeToolStripDropDownButton(ToolStripDropDownButton button, object ToolTipProvider)
        {
            // The drop-down is itself a ToolStrip control, so the generic walk localizes its items
            // and child controls; the tooltip provider is not forwarded.
            LocalizeControls(button.DropDown, null);
        }

        void LocalizeGalleryDropDown(SYTAREX.UI.Plastic.Gallery.GalleryDropDown gallery, object ToolTipProvider)
        {
            foreach (SYTAREX.UI.Plastic.Gallery.GalleryItem mx in gallery.Items)
            {
                mx.Caption    = GetLocalizedString(mx.Caption);
                mx.Desciption = GetLocalizedString(mx.Desciption);
            }
        }

        /// <summary>
        /// Only column headers and column tooltips are localized; cell contents are left alone.
        /// </summary>
        void LocalizeDataGridView(DataGridView dgv, object ToolTipProvider)
        {
            foreach (DataGridViewColumn mc in dgv.Columns)
            {
                mc.HeaderText  = GetLocalizedString(mc.HeaderText);
                mc.ToolTipText = GetLocalizedString(mc.ToolTipText);
            }
        }

        void LocalizeControl(Control theControl, object ToolTipProvider)
        {
            // The locale's font family replaces each control's font at the same size; if the Font
            // constructor throws, the old font stays.
            if (mstrFont.Length > 0)
            {
                try
                {
                    theControl.Font = new Font(mstrFont, theControl.Font.Size);
                }
                catch
                {
                    ;
                }
            }

            try
            {
                // Empty texts are skipped so controls without text are not touched.
                if (theControl.Text != null && theControl.Text.Length > 0)
                    theControl.Text = GetLocalizedString(theControl.Text);
            }
            catch
            {
                ;
            }

            // Tooltips are read from the provider, localized and written back, so they follow the
            // same $ID marker rules as texts.
            if (ToolTipProvider is ToolTip)
            {
                ToolTip aTool = (ToolTip)ToolTipProvider;

                try
                {
                    aTool.SetToolTip(theControl, GetLocalizedString(aTool.GetToolTip(theControl)));
                }
                catch
                {
                    ;
                }
            }

            if (ToolTipProvider is SYTAREX.UI.Popups.SuperTooltip)
            {
                SYTAREX.UI.Popups.SuperTooltip aSuperTooltip = (SYTAREX.UI.Popups.SuperTooltip)ToolTipProvider;

                try
                {
                    aSuperTooltip.SetToolTip(theControl, GetLocalizedString(aSuperTooltip.GetToolTip(theControl)));
                }
                catch
                {
                    ;
                }
            }
            
            System.Reflection.PropertyInfo pCaption;

            // Caption and Description are found by reflection, so any control with such a public
            // property is covered; if the property cannot take a string, SetValue throws and the
            // catch leaves it unchanged.
            try
            {
                pCaption = GetProperty(theControl, "Caption");

                if(pCaption != null)
                SetPropertyValue(pCaption, theControl, "Caption", GetLocalizedString(GetPropertyValue(pCaption, theControl, "Caption")));
            }
            catch { }

            try
            {
                pCaption = GetProperty(theControl, "Description");
     
                if (pCaption != null)
                    SetPropertyValue(pCaption, theControl, "Description", GetLocalizedString(GetPropertyValue(pCaption, theControl, "Description")));
            }
            catch { }

            // ILocalize controls run after the generic handling, so they can overwrite anything
            // set above.
            if (theControl is ILocalize)
            {
                ((ILocalize)theControl).Localize(this);
            }
        
        }
        
        System.Reflection.PropertyInfo GetProperty(Object theObject, String PropertyName)
        {
            Type theType = theObject.GetType();
            System.Reflection.PropertyInfo theProperty = null;
            
            try
            {
                // Type.GetProperty throws when several properties share the name, such as one
                // hidden with new; that case is treated as no property.
                theProperty = theType.GetProperty(PropertyName);
            }
            catch { ;}
            
            return theProperty;
        }
        /// <summary>
        /// Returns "" when the getter is missing, throws or yields null; GetLocalizedString then
        /// gives "" and that empty string is written back.
        /// </summary>
        String GetPropertyValue(System.Reflection.PropertyInfo theProperty, Object theObject, String PropertyName)
        {
            String theValue = "";
            
            try
            {
                theValue = theProperty.GetValue(theObject, null).ToString();
            }
            catch { ;}

            return theValue;
        }
        /// <summary>
        /// Exceptions from SetValue are not caught here; LocalizeControl's catch handles them.
        /// </summary>
        void SetPropertyValue(System.Reflection.PropertyInfo theProperty, Object theObject, String PropertyName, String Value)
        {
            theProperty.SetValue(theObject, Value, null);
        }
    }
}
