namespace AdvancedDataGridView
{
    /// <summary>
    /// Represents the method that will handle the Collapsed event of a TreeGridNode object.
    /// </summary>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);
}
