namespace SYTAREX.UI
{
    /// <summary>
    /// Delegate that defines how to handle when an item is clicked
    /// </summary>
    /// <param name="Sender">Object that this event belongs to</param>
    /// <param name="Key">Key identifying what was clicked</param>
    public delegate void ItemClickedHandler(object Sender, string Key);
}
