using System.Windows.Forms;

namespace SYTAREX.UI.Services
{
    /// <summary>A control that holds a bound field's value as it is, for ObjectBinder.</summary>
    public class ObjectBinderColumn : Control
    {
        public object Value { get; set; }
    }
}
