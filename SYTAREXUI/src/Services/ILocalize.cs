namespace SYTAREX.UI.Services
{
    /// <summary>A control or component that translates its own texts; sytarexLocalization calls it instead of walking its children.</summary>
    public interface ILocalize
    {
        void Localize(sytarexLocalization Service);
    }
}
