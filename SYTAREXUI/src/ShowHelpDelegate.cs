namespace SYTAREX.UI
{
    /// <summary>
    /// Delegate that defines how to show help for a given address
    /// </summary>
    /// <param name="URL">Address of the help content</param>
    public delegate void ShowHelpDelegate(string URL);
}
