namespace SYTAREX.UI.Misc
{
    /// <summary>The top node of a DirectoryTreeView: the Desktop, or My Computer.</summary>
    public enum DirTreeRoot
    {
        Desktop,
        MyComputer
    }
}
