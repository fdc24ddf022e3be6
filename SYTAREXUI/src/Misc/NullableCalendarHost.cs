using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    /// <summary>The month calendar NullableCalendar drops down; picking a day raises DateSelected.</summary>
    public class NullableCalendarHost : MonthCalendar
    {
        public NullableCalendarHost()
        {
            MaxSelectionCount = 1;
        }
    }
}
