using System.Collections.Generic;

namespace SYTAREX.UI.Misc.TitleBarButtons
{
    /// <summary>The items of an IActiveMenu.</summary>
    public interface IActiveItems : IList<IActiveItem>
    {
    }
}
