namespace SYTAREX.UI.Popups
{
    /// <summary>A control whose tooltip text is asked for each time it is shown; SuperTooltip uses it when it is not empty.</summary>
    public interface IDynamicTipProvider
    {
        string DynamicTip();
    }
}
