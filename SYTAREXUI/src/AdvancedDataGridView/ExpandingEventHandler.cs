namespace AdvancedDataGridView
{
    /// <summary>
    /// Represents the method that will handle the Expanding event of a TreeGridNode object.
    /// </summary>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
}
