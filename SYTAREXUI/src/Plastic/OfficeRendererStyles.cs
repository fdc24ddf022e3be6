namespace SYTAREX.UI.Plastic
{
    /// <summary>Background of the plastic strips: flat (Modern) or a silver gradient (Office2010).</summary>
    public enum OfficeRendererStyles
    {
        Modern,
        Office2010
    }
}
