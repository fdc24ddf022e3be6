namespace AdvancedDataGridView
{
    /// <summary>
    /// Represents the method that will handle the Expanded event of a TreeGridNode object.
    /// </summary>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);
}
