/*
 * Builds a table of translated strings from an XML locale file and applies it to a tree of Windows
 * Forms controls, menus, grid columns, tooltips and gallery items. Loading merges the default
 * locale's strings first and then overwrites them with the requested locale's strings. Only texts
 * of the form "$ID fallback" are translated, and the optional font is applied to each control as
 * it is visited. A second component, ObjectBinder, stores a field name for each control and copies
 * values between those controls and one selected data object in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using SYTAREX.Services;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Services
{
    public class sytarexLocalization
    {

        /// <summary>
        /// Maps string ID to translated text. Entries accumulate across every load and are never
        /// removed, so a later load only adds or overwrites entries.
        /// </summary>
        private Dictionary<string, string> astrStrings = new Dictionary<string, string>();
        /// <summary>
        /// Kept after loading so that AvailableLocales can query it later. AvailableLocales
        /// therefore needs a successful load first.
        /// </summary>
        private System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        /// <summary>
        /// Font family name applied to every localized control. An empty value turns font
        /// replacement off.
        /// </summary>
        private string mstrFont = "";

        public sytarexLocalization()
        {
        }

        public sytarexLocalization(string LocaleFile, string LocaleID)
        {
            LoadLocale(LocaleFile, LocaleID);
        }

        public void LoadLocale(string LocaleFile, string LocaleID)
        {
            // File.OpenText reads the file as UTF-8 text, and the whole content is handed to the
            // XML loader.
            string theText;
            using (System.IO.StreamReader stream = System.IO.File.OpenText(LocaleFile))
            {
                theText = stream.ReadToEnd();
            }

            LoadLocaleXML(theText, LocaleID);
        }

        public void LoadLocaleXML(string LocaleXML, string LocaleID)
        {
            // With no resolver, the parser does not fetch DTDs or external entities that the XML
            // refers to.
            doc.XmlResolver = null;
            doc.LoadXml(LocaleXML);

            // The root is taken as the document element. Its Default attribute names the
            // fallback locale.
            System.Xml.XmlElement theRoot = doc.DocumentElement;
            string DefaultLocale = theRoot.GetAttribute("Default");

            //--- Load the default first
            XmlNode nodeLocale = theRoot.SelectSingleNode("//Locale[@ID='" + DefaultLocale + "']");
            // The default locale must exist. A missing one gives a null node, and LoadLocaleNode
            // then throws when it reads ChildNodes.
            LoadLocaleNode(nodeLocale);

            // If the requested ID is absent, only the default strings stay loaded and the font
            // stays as it was.
            XmlElement theLocale = (XmlElement)theRoot.SelectSingleNode("//Locale[@ID='" + LocaleID + "']");
            if (theLocale == null) return;
            // The font name comes from the selected locale's own Default attribute. GetAttribute
            // returns an empty string when the attribute is missing, which leaves font replacement
            // off.
            this.mstrFont = theLocale.GetAttribute("Default");
            LoadLocaleNode(theLocale); // Load the strings if locale located
        }

        /// <summary>
        /// Walks every descendant recursively, so String elements count at any depth. A later
        /// definition replaces an earlier one. For example, default OK=Okay and Cancel=Cancel
        /// followed by a locale with OK=Gut gives OK=Gut and Cancel=Cancel. A String element
        /// without an ID or Value attribute throws.
        /// </summary>
        private void LoadLocaleNode(XmlNode Parent)
        {
            foreach (XmlNode entityNode in Parent.ChildNodes)
            {
                if (entityNode.Name == "String")
                {
                    string strID = entityNode.Attributes.GetNamedItem("ID").Value;
                    //---if string already defined, just import new value
                    if (astrStrings.ContainsKey(strID))
                    {
                        astrStrings[strID] = entityNode.Attributes.GetNamedItem("Value").Value;
                    }
                    else // add it
                    {
                        astrStrings.Add(strID, entityNode.Attributes.GetNamedItem("Value").Value);
                    }
                }

                LoadLocaleNode(entityNode);

            }
        }

        /// <summary>
        /// Lists the ID of every Locale element in document order, the default one included. A
        /// Locale without an ID attribute throws.
        /// </summary>
        public string[] AvailableLocales()
        {
            List<string> availableLocales = new List<string>();

            System.Xml.XmlElement theRoot = doc.DocumentElement;
            System.Xml.XmlNodeList locales = theRoot.SelectNodes("//Locale");

            foreach (XmlNode entityNode in locales)
            {
                availableLocales.Add(entityNode.Attributes.GetNamedItem("ID").Value);
            }

            return availableLocales.ToArray();
        }

        /// <summary>
        /// Unknown IDs give an empty string. GetLocalizedString treats empty as "not found", so a
        /// value that trims to nothing also falls back.
        /// </summary>
        public string GetString(string ID)
        {
            if (astrStrings.ContainsKey(ID)) return astrStrings[ID].Trim();
            return "";
        }

        /// <summary>
        /// Layout is suspended while fonts and texts change, so the form lays itself out once at
        /// ResumeLayout. Nothing is done when StaticLocalization reports design mode.
        /// </summary>
        public void LocalizeControls(Form form, object ToolTipProvider = null)
        {
            if (form == null)
            {
                return;
            }

            if (StaticLocalization.IsInDesignMode()) return;

            form.SuspendLayout();
            // The cast selects the Control overload, which does the recursive work.
            LocalizeControls((Control)form, ToolTipProvider);
            form.ResumeLayout();
        }

        /// <summary>
        /// Localizes Parent itself, then its special item collections, then recurses into child
        /// controls. Any exception ends the rest of this subtree without notice.
        /// </summary>
        public void LocalizeControls(Control Parent, object ToolTipProvider = null)
        {
            if (Parent == null)
            {
                return;
            }

            if (StaticLocalization.IsInDesignMode()) return;

            try
            {
                LocalizeControl(Parent, ToolTipProvider);

                //special case for gallery
                if (Parent is SYTAREX.UI.Plastic.Gallery.GalleryDropDown)
                {
                    LocalizeGalleryDropDown(Parent as SYTAREX.UI.Plastic.Gallery.GalleryDropDown, ToolTipProvider);
                }

                // ContextMenuStrip derives from ToolStrip, so a context menu goes through this
                // branch and the next one. The second pass changes only texts whose first result
                // still starts with "$".
                if (Parent is System.Windows.Forms.ToolStrip)
                {
                    LocalizeToolStrip(Parent as System.Windows.Forms.ToolStrip, ToolTipProvider);
                }

                if (Parent is System.Windows.Forms.ContextMenuStrip)
                {
                    LocalizeContextMenuStrip(Parent as System.Windows.Forms.ContextMenuStrip, ToolTipProvider);
                }

                if (Parent is System.Windows.Forms.DataGridView)
                {
                    LocalizeDataGridView(Parent as System.Windows.Forms.DataGridView, ToolTipProvider);
                }

                // Children that implement ILocalize are skipped completely. They get neither text
                // nor font handling from this loop, and their Localize method is not called from
                // here.
                foreach (Control theControl in Parent.Controls)
                {
                    //check if this control implements ILocalize
                    if (theControl is ILocalize) continue;

                    LocalizeControls(theControl, ToolTipProvider);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Handles designer components that live outside the control tree, such as context menus
        /// and tooltips. A component that is both a Control and ILocalize has Localize called
        /// twice: once inside LocalizeControl and once below.
        /// </summary>
        public void LocalizeComponents(System.ComponentModel.IContainer Parent)
        {
            if (Parent == null)
            {
                return;
            }

            if (StaticLocalization.IsInDesignMode()) return;

            try
            {
                foreach (System.ComponentModel.IComponent component in Parent.Components)
                {
                    if (component is System.Windows.Forms.Control)
                    {
                        LocalizeControls(component as System.Windows.Forms.Control, null);
                    }

                    if (component is ILocalize)
                    {
                        (component as ILocalize).Localize(this);
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Texts not starting with "$" pass through TrimCRLF only. "$OK Okay" looks up OK and
        /// returns the stored translation, or "Okay" when OK is unknown. Null or whitespace input
        /// is returned unchanged.
        /// </summary>
        public string GetLocalizedString(string Source)
        {
            if (String.IsNullOrWhiteSpace(Source)) return Source;

            string localized_text = Source;

            if (Source.StartsWith("$"))
            {
                string strID;

                if (!Source.Contains(" "))
                {
                    strID = Source.Substring(1);
                }
                else
                {
                    // The length equals the space's index, so the space is included and then
                    // trimmed. For "$OK Okay", IndexOf gives 3, Substring(1,3) gives "OK ", and
                    // the ID is "OK".
                    strID = Source.Substring(1, Source.IndexOf(" ")).Trim();
                }

                localized_text = this.GetString(strID);
                //if the localized text was not found, we default to the text after the lookup key - strid
                if (localized_text.Length == 0)
                {
                    // With no space, IndexOf returns -1 and Substring(0) returns the whole source,
                    // so an unknown "$OK" stays "$OK". This early return skips TrimCRLF.
                    return Source.Substring(Source.IndexOf(" ") + 1).Trim();
                }
            }

            return localized_text.TrimCRLF();
        }

        /// <summary>
        /// Only item Text is translated here, not ToolTipText. A ToolStripDropDownButton is also a
        /// ToolStripDropDownItem, so its drop-down entries are visited by both calls below.
        /// </summary>
        private void LocalizeToolStrip(System.Windows.Forms.ToolStrip strip, object ToolTipProvider)
        {
            foreach (System.Windows.Forms.ToolStripItem item in strip.Items)
            {
                item.Text = GetLocalizedString(item.Text);
                if (item is System.Windows.Forms.ToolStripDropDownButton)
                {
                    LocalizeToolStripDropDownButton(item as System.Windows.Forms.ToolStripDropDownButton, ToolTipProvider);
                }

                if (item is System.Windows.Forms.ToolStripDropDownItem)
                {
                    LocalizeToolStripDropDownItem(item as System.Windows.Forms.ToolStripDropDownItem, ToolTipProvider);
                }
            }
        }

        /// <summary>
        /// Recurses only into ToolStripMenuItem entries. Other item types have their own text and
        /// tooltip translated but not their children.
        /// </summary>
        private void LocalizeContextMenuStrip(System.Windows.Forms.ContextMenuStrip menu, object ToolTipProvider)
        {
            foreach (System.Windows.Forms.ToolStripItem item in menu.Items)
            {
                item.Text = GetLocalizedString(item.Text);
                item.ToolTipText = GetLocalizedString(item.ToolTipText);

                if (item is System.Windows.Forms.ToolStripMenuItem)
                {
                    LocalizeToolStripDropDownItem(item as System.Windows.Forms.ToolStripMenuItem, ToolTipProvider);
                }
            }
        }

        /// <summary>
        /// Recurses through submenus to any depth, translating both text and tooltip of each entry.
        /// </summary>
        private void LocalizeToolStripDropDownItem(System.Windows.Forms.ToolStripDropDownItem menu, object ToolTipProvider)
        {
            foreach (System.Windows.Forms.ToolStripItem item in menu.DropDownItems)
            {
                item.Text = GetLocalizedString(item.Text);
                item.ToolTipText = GetLocalizedString(item.ToolTipText);

                if (item is System.Windows.Forms.ToolStripMenuItem)
                {
                    LocalizeToolStripDropDownItem(item as System.Windows.Forms.ToolStripMenuItem, ToolTipProvider);
                }
            }
        }

        private void LocalizeToolStripDropDownButton(System.Windows.Forms.ToolStripDropDownButton button, object ToolTipProvider)
        {
            // The drop-down is handled as a control, so it also gets the font change. The tooltip
            // provider is not passed on.
            LocalizeControls(button.DropDown, null);
        }

        private void LocalizeGalleryDropDown(SYTAREX.UI.Plastic.Gallery.GalleryDropDown gallery, object ToolTipProvider)
        {
            // Caption and the property named Desciption are translated for each gallery item.
            foreach (GalleryItem item in gallery.Items)
            {
                item.Caption = GetLocalizedString(item.Caption);
                item.Desciption = GetLocalizedString(item.Desciption);
            }
        }

        /// <summary>
        /// Only column headers and column tooltips are translated. Cell contents are left
        /// untouched.
        /// </summary>
        private void LocalizeDataGridView(System.Windows.Forms.DataGridView dgv, object ToolTipProvider)
        {
            foreach (System.Windows.Forms.DataGridViewColumn theColumn in dgv.Columns)
            {
                theColumn.HeaderText = GetLocalizedString(theColumn.HeaderText);
                theColumn.ToolTipText = GetLocalizedString(theColumn.ToolTipText);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: font, Text, tooltip provider, Caption and Description by
        /// reflection, then the control's own ILocalize method last. Because ILocalize runs last,
        /// it can override anything set before it. Each step has its own catch, so one failure does
        /// not stop the rest.
        /// </summary>
        private void LocalizeControl(Control theControl, object ToolTipProvider)
        {
            //perform font localization
            if (this.mstrFont.Length > 0)
            {
                try
                {
                    // Only the family name and size are carried over. The new font uses regular
                    // style. If constructing the font fails, the control keeps its old font.
                    theControl.Font = new Font(this.mstrFont, theControl.Font.Size);
                }
                catch
                {
                }
            }

            //perform text and caption localization
            try
            {
                // Text is written back even when it is not a "$" key. Plain text still passes
                // through TrimCRLF.
                if ((theControl.Text != null) && (theControl.Text.Length > 0)) theControl.Text = GetLocalizedString(theControl.Text);
            }
            catch
            {
            }

            if (ToolTipProvider is ToolTip)
            {
                ToolTip toolTipper = (ToolTip)ToolTipProvider;

                try
                {
                    // A control without a tooltip yields an empty string, which GetLocalizedString
                    // returns unchanged.
                    toolTipper.SetToolTip(theControl, GetLocalizedString(toolTipper.GetToolTip(theControl)));
                }
                catch
                {
                }
            }


            if (ToolTipProvider is SuperTooltip)
            {
                SuperTooltip toolTipper = (SuperTooltip)ToolTipProvider;

                try
                {
                    // Same treatment as for a standard ToolTip, for providers of type
                    // SuperTooltip.
                    toolTipper.SetToolTip(theControl, GetLocalizedString(toolTipper.GetToolTip(theControl)));
                }
                catch
                {
                }
            }

            PropertyInfo prop;

            try
            {
                // Reflection reaches Caption on custom controls that have no common base type. The
                // property must be writable and accept a string, otherwise SetValue throws and the
                // catch skips it.
                prop = GetProperty(theControl, "Caption");

                if (prop != null)
                {
                    SetPropertyValue(prop, theControl, "Caption", GetLocalizedString(GetPropertyValue(prop, theControl, "Caption")));
                }
            }
            catch
            {
            }

            try
            {
                prop = GetProperty(theControl, "Description");

                if (prop != null)
                {
                    // Same lookup as for Caption. A null Description becomes "" through
                    // GetPropertyValue and is written back as an empty string.
                    SetPropertyValue(prop, theControl, "Description", GetLocalizedString(GetPropertyValue(prop, theControl, "Description")));
                }
            }
            catch
            {
            }

            //Call a custom implementation for localization
            if (theControl is ILocalize)
            {
                (theControl as ILocalize).Localize(this);
            }


        }

        /// <summary>
        /// Looks up public instance properties only. Type.GetProperty throws
        /// AmbiguousMatchException when more than one property matches the name, and that case
        /// becomes null here.
        /// </summary>
        private System.Reflection.PropertyInfo GetProperty(object theObject, string PropertyName)
        {
            Type type = theObject.GetType();

            System.Reflection.PropertyInfo retVal = null;

            try
            {
                retVal = type.GetProperty(PropertyName);
            }
            catch
            {
            }
            return retVal;
        }

        private string GetPropertyValue(System.Reflection.PropertyInfo theProperty, object theObject, string PropertyName)
        {
            string retVal = "";
            try
            {
                // A null property value makes ToString throw, so the empty default is returned
                // instead.
                retVal = theProperty.GetValue(theObject, null).ToString();
            }
            catch
            {
            }
            return retVal;

        }

        private void SetPropertyValue(System.Reflection.PropertyInfo theProperty, object theObject, string PropertyName, string Value)
        {
            // Exceptions from a read-only property or a type mismatch are not caught here. Callers
            // wrap this call in try/catch.
            theProperty.SetValue(theObject, Value, null);
        }

    }



    #region ObjectBinder



    /// <summary>
    /// Acts as an extender provider: the designer shows a FieldName property on each control,
    /// served by the GetFieldName/SetFieldName pair. Select and Update then move values between
    /// those controls and one data object.
    /// </summary>
    [ProvideProperty("FieldName", typeof(Control))]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Services\sytarexObjectBinder.toolbox.png")]
    public class ObjectBinder : Component, IExtenderProvider
    {
        /// <summary>
        /// The only link between controls and field names. A control appears here only while it has
        /// a non-empty field name.
        /// </summary>
        private readonly Dictionary<Control, ObjectFieldInfo> _controls;
        /// <summary>
        /// Set by Select and read by both copy directions. While it is null, both copies do
        /// nothing.
        /// </summary>
        private object _DataObject;
        private System.ComponentModel.IContainer components;


        public ObjectBinder()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            _controls = new Dictionary<Control, ObjectFieldInfo>();
            InitializeComponent();
        }

        public ObjectBinder(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            _controls = new Dictionary<Control, ObjectFieldInfo>();
            // Registering with the container makes the binder get disposed together with the
            // form's components.
            container.Add(this);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Browsable Properties

        /// <summary>
        /// With an empty default, the designer does not serialize controls that have no binding.
        /// Unbound controls return "".
        /// </summary>
        [DefaultValue("")]
        public virtual string GetFieldName(Control control)
        {
            string fieldName = "";

            if (_controls.ContainsKey(control)) fieldName = _controls[control].DataFieldName;

            return fieldName;

        }

        /// <summary>
        /// A null or empty name removes the binding. Otherwise a new entry is added, or the
        /// existing one is renamed in place. For example, setting "Name" and then "Title" on one
        /// TextBox leaves a single entry mapped to Title.
        /// </summary>
        public virtual void SetFieldName(Control control, string text)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if ((text == null) || (text.Length == 0))
            {
                if (_controls.ContainsKey(control)) _controls.Remove(control);

                return;
            }

            //---Add the control if it's not on the list

            if (_controls.ContainsKey(control) == false)
            {
                ObjectFieldInfo fieldinfo = new ObjectFieldInfo(text);
                _controls.Add(control, fieldinfo);
            }
            else // set the value on the control's info
            {
                ObjectFieldInfo fieldinfo = _controls[control];
                fieldinfo.DataFieldName = text;
            }



        }
        #endregion

        #region Implementation of IExtenderProvider
        /// <summary>
        /// Every Control, the form included, gets the FieldName property in the designer.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            if (extendee is Control)
            {
                return true;
            }

            return false;
        }

        #endregion

        //sets the data object and fills the controls from it
        public void Select(object DataObject)
        {
            // Passing null clears the selection. The copy below then returns at once, and later
            // Update calls do nothing.
            _DataObject = DataObject;
            CopyObjectToControls();
        }

        //copies the control values into the data object
        public void Update()
        {
            // Writes into whichever object Select last stored.
            CopyControlsToObject();
        }

        private void CopyObjectToControls()
        {
            if (_DataObject == null) return;

            foreach (KeyValuePair<Control, ObjectFieldInfo> pair in _controls)
            {
                Control theControl = pair.Key;
                ObjectFieldInfo theName = pair.Value;
                // A null value is passed on too, so the control is cleared rather than keeping
                // the previous object's value.
                object theValue = Munger.GetValue(_DataObject, theName.DataFieldName);
                ControlSetValue(theControl, theValue);
            }

        }

        public void CopyControlsToObject()
        {
            if (_DataObject == null) return;

            foreach (KeyValuePair<Control, ObjectFieldInfo> pair in _controls)
            {
                Control theControl = pair.Key;
                ObjectFieldInfo theName = pair.Value;

                // Each field is written in its own try, so one failing field is skipped silently
                // and the rest are still written.
                try
                {
                    Munger.SetValue(_DataObject, theName.DataFieldName, ControlGetValue(theControl));
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Starts from Text and replaces it with a typed value for known control types.
        /// ObjectBinderColumn supplies its Value directly.
        /// </summary>
        private object ControlGetValue(Control theControl)
        {
            object retVal;
            if (theControl is ObjectBinderColumn)
            {
                retVal = (theControl as ObjectBinderColumn).Value;
            }
            else
            {
                retVal = (object)theControl.Text;
                if (theControl is System.Windows.Forms.DateTimePicker)
                {
                    retVal = (theControl as System.Windows.Forms.DateTimePicker).Value;
                }

                if (theControl is System.Windows.Forms.MonthCalendar)
                {
                    retVal = (theControl as System.Windows.Forms.MonthCalendar).SelectionStart;
                }

                if (theControl is System.Windows.Forms.CheckBox)
                {
                    retVal = (theControl as System.Windows.Forms.CheckBox).Checked;
                }


                if (theControl is SYTAREX.UI.Graphite.SpinSlider)
                {
                    retVal = (theControl as SYTAREX.UI.Graphite.SpinSlider).Value;
                }

                if (theControl is System.Windows.Forms.RadioButton)
                {
                    retVal = (theControl as System.Windows.Forms.RadioButton).Checked;
                }

            }

            // A value that SafeDataCaster.ToString turns into an empty string (with "" as
            // fallback) is returned as DBNull.Value instead.
            if (SafeDataCaster.ToString(retVal, "").Length == 0) return DBNull.Value;

            return retVal;

        }


        private void ControlSetValue(Control theControl, object Value)
        {
            try
            {

                if (theControl is ObjectBinderColumn)
                {
                    (theControl as ObjectBinderColumn).Value = Value;
                }
                else
                {
                    if (theControl is System.Windows.Forms.DateTimePicker)
                    {
                        System.Windows.Forms.DateTimePicker theDateControl = (System.Windows.Forms.DateTimePicker)theControl;
                        try
                        {
                            if (Value is DateTime)
                            {
                                theDateControl.Value = (DateTime)Value;
                            }
                            else
                            {
                                // The unbox cast succeeds only for a boxed int. Any other
                                // non-DateTime value throws, and the catch sets the current time.
                                theDateControl.Value = SafeDataCaster.DateFromValue((int)Value);
                            }
                        }
                        catch
                        {
                            theDateControl.Value = DateTime.Now;
                        }
                    }


                    // This if starts a new chain, so a DateTimePicker also reaches the final else
                    // below. Its Text is then set from Value.ToString(), and any failure there is
                    // swallowed.
                    if (theControl is System.Windows.Forms.MonthCalendar)
                    {
                        System.Windows.Forms.MonthCalendar thecalendar = (System.Windows.Forms.MonthCalendar)theControl;

                        try
                        {
                            if (Value is DateTime)
                            {
                                thecalendar.SelectionStart = (DateTime)Value;
                            }
                            else
                            {
                                thecalendar.SelectionStart = SafeDataCaster.DateFromValue((int)Value);
                            }
                        }
                        catch
                        {
                            thecalendar.SelectionStart = DateTime.Now;
                        }
                    }
                    else if (theControl is System.Windows.Forms.CheckBox)
                    {
                        (theControl as System.Windows.Forms.CheckBox).Checked = SafeDataCaster.ToBool(Value, false);
                    }
                    else if (theControl is SYTAREX.UI.Graphite.SpinSlider)
                    {
                        (theControl as SYTAREX.UI.Graphite.SpinSlider).Value = SafeDataCaster.ToFloat(Value, 0);
                    }
                    else if (theControl is System.Windows.Forms.RadioButton)
                    {
                        (theControl as System.Windows.Forms.RadioButton).Checked = SafeDataCaster.ToBool(Value, false);
                    }
                    else
                    {
                        try
                        {
                            // Fallback for every other control, its Text set to the value's string
                            // form.
                            theControl.Text = Convert.ToString(Value);
                        }
                        catch
                        {
                        }
                    }





                }


            }
            catch (Exception)
            {
            }
        }




    }

    /// <summary>
    /// Holds one control's field name. It is a mutable class, so SetFieldName can rename the
    /// binding in place.
    /// </summary>
    internal class ObjectFieldInfo
    {
        public string DataFieldName = "";

        public ObjectFieldInfo(string DataFieldName)
        {
            this.DataFieldName = DataFieldName;
        }

    }

    #endregion




}
