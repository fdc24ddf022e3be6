/*
 * Binds an arbitrary data object to Windows Forms controls by field name. As an extender provider,
 * it gives every control a designer FieldName property and stores the control-to-field mapping in
 * a dictionary; an empty name removes the control from the map. Select stores the object and
 * pushes each mapped field into its control through Munger.GetValue. Update later pulls control
 * values back with Munger.SetValue. Until Select has been given a non-null object, neither
 * direction copies anything. Per-type branches pick which control property carries the value, with
 * Text as the fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Services
{
    /// <summary>
    /// ProvideProperty makes the designer show FieldName on controls and route it through
    /// GetFieldName and SetFieldName, so those names must match the property name.
    /// </summary>
    [ProvideProperty("FieldName", typeof(Control))]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Services\sytarexObjectBinder.toolbox.png")]
    public class ObjectBinder : System.ComponentModel.Component, IExtenderProvider
    {
        /// <summary>
        /// Each bound control appears once, so rebinding changes its field name in place.
        /// </summary>
        private readonly Dictionary<Control, ObjectFieldInfo> _controls;

        private System.ComponentModel.IContainer components;

        public ObjectBinder()
            : base()
        {
            _controls = new Dictionary<Control, ObjectFieldInfo>();
            InitializeComponent();
        }

        /// <summary>
        /// Adding itself to the container lets the owner dispose this component along with the
        /// rest.
        /// </summary>
        public ObjectBinder(IContainer container)
            : base()
        {
            _controls = new Dictionary<Control, ObjectFieldInfo>();
            container.Add(this);
            InitializeComponent();
        }

        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Implementation of IExtenderProvider

        /// <summary>
        /// The empty default keeps the designer from serializing FieldName for unbound controls,
        /// which also read back as empty here.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public virtual string GetFieldName(Control control)
        {
            string result = "";
            if (_controls.ContainsKey(control))
                result = _controls[control].DataFieldName;
            return result;
        }

        public virtual void SetFieldName(Control control, string text)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            // A null or empty name unbinds the control, so clearing the property in the designer
            // removes its mapping.
            if ((text == null) || (text.Length == 0))
            {
                if (_controls.ContainsKey(control)) 
                    _controls.Remove(control);
                return;
            }

            if (!_controls.ContainsKey(control))
            {
                ObjectFieldInfo info = new ObjectFieldInfo(text);
                _controls.Add(control, info);
            }
            else
                _controls[control].DataFieldName = text;
        }

        /// <summary>
        /// Every control can be extended; one with no branch in ControlGetValue or ControlSetValue
        /// is bound through its Text.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            if (extendee is Control)
                return true;
            else
                return false;
        }

        #endregion

        #region Public Methods

        public void Select(Object DataObject)
        {
            _DataObject = DataObject;

            CopyObjectToControls();
        }

        #endregion

        /// <summary>
        /// The currently bound object; null until Select is called with a non-null value.
        /// </summary>
        object _DataObject;

        public void Update()
        {
            CopyControlsToObject();
        }

        private void CopyObjectToControls()
        {
            if (_DataObject == null)
                return;

            foreach (KeyValuePair<Control, ObjectFieldInfo> mx in _controls)
            {
                // Each mapped control is filled from the field its FieldName names on the selected
                // object.
                Object mval = SYTAREX.Services.Munger.GetValue(_DataObject, mx.Value.DataFieldName);

                // Null field values clear the control rather than leaving its previous value.
                ControlSetValue(mx.Key, mval);
            }
        }
        public void CopyControlsToObject()
        {
            if (_DataObject == null)
                return;

            foreach (KeyValuePair<Control, ObjectFieldInfo> mx in _controls)
            {
                // Each control is written inside its own try, so a field that rejects a value does
                // not stop the other controls from being copied.
                try
                {
                    Munger.SetValue(_DataObject, mx.Value.DataFieldName, ControlGetValue(mx.Key));
                }
                catch (Exception)
                { }
            }
        }

        private Object ControlGetValue(Control theControl)
        {
            Object mobjResult;

            // Checks run in this order and the first match wins; any control not listed
            // contributes its Text.
            if (theControl is ObjectBinderColumn)
                mobjResult = ((ObjectBinderColumn)theControl).Value;
            else
                if (theControl is DateTimePicker)
                mobjResult = ((DateTimePicker)theControl).Value;
            else
                if (theControl is MonthCalendar)
                mobjResult = ((MonthCalendar)theControl).SelectionStart;
            else
                if (theControl is CheckBox)
                mobjResult = ((CheckBox)theControl).Checked;
            else
                if (theControl is SYTAREX.UI.Graphite.SpinSlider)
                mobjResult = ((SYTAREX.UI.Graphite.SpinSlider)theControl).Value;
            else
                if (theControl is RadioButton)
                mobjResult = ((RadioButton)theControl).Checked;
            else
                mobjResult = theControl.Text;

            // Values whose string form from SafeDataCaster.ToString is empty are passed on as
            // DBNull.Value instead of themselves.
            if (SYTAREX.Services.SafeDataCaster.ToString(mobjResult, "").Length == 0) return DBNull.Value;

            return mobjResult;
        }

        private void ControlSetValue(Control theControl, Object Value)
        {
            try
            {
                if (theControl is ObjectBinderColumn)
                {
                    ((ObjectBinderColumn)theControl).Value = Value;
                }
                else
                {
                    // This check is not joined to the else chain below, so after a DateTimePicker
                    // is set, execution continues through that chain and ends at the Text
                    // assignment as well.
                    if (theControl is DateTimePicker)
                    {
                        DateTimePicker picker = (DateTimePicker)theControl;

                        try
                        {
                            // Only a DateTime or a boxed int is accepted; anything else, including
                            // null or a boxed long, throws on the cast, and the picker shows the
                            // current date and time.
                            if (Value is DateTime)
                                picker.Value = (DateTime)Value;
                            else
                                picker.Value = SafeDataCaster.DateFromValue((int)Value);

                        }
                        catch
                        {
                            picker.Value = DateTime.Now;
                        }

                    }

                    // MonthCalendar follows the same DateTime-or-int rule and falls back to the
                    // current date.
                    if (theControl is MonthCalendar)
                    {

                        MonthCalendar cal = (MonthCalendar)theControl;

                        try
                        {
                            if (Value is DateTime)
                                cal.SelectionStart = (DateTime)Value;
                            else
                                cal.SelectionStart = SafeDataCaster.DateFromValue((int)Value);
                        }
                        catch
                        {
                            cal.SelectionStart = DateTime.Now;
                        }
                    }
                    else
                        if (theControl is CheckBox)
                        ((CheckBox)theControl).Checked = SafeDataCaster.ToBool(Value, false);
                    else
                        if (theControl is SYTAREX.UI.Graphite.SpinSlider)
                        ((SYTAREX.UI.Graphite.SpinSlider)theControl).Value = SafeDataCaster.ToFloat(Value, 0);
                    else
                        if (theControl is RadioButton)
                        ((RadioButton)theControl).Checked = SafeDataCaster.ToBool(Value, false);
                    else
                        try
                        {
                            // Every remaining control gets the value's ToString, and a null value
                            // clears the text.
                            theControl.Text = Value == null ? "" : Value.ToString();
                        }
                        catch
                        { }
                }
            }
            catch (Exception)
            { };
        }
    }

    /// <summary>
    /// Holds the field name for one bound control and is mutable, so SetFieldName can rename a
    /// binding without replacing the dictionary entry.
    /// </summary>
    internal class ObjectFieldInfo
    {
        public string DataFieldName = "";

        public ObjectFieldInfo(string DataFieldName)
        {
            this.DataFieldName = DataFieldName;
        }
    }
}
