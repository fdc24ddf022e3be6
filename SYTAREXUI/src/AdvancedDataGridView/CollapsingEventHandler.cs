namespace AdvancedDataGridView
{
    /// <summary>
    /// Represents the method that will handle the Collapsing event of a TreeGridNode object.
    /// </summary>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);
}
