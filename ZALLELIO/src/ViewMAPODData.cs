namespace ZALLELIO
{
    /// <summary>
    /// The model-assisted table that ModelAssistedDataListHelper fills: each size X with its
    /// generated values and the R² of each fitted distribution.
    /// </summary>
    public class ViewMAPODData : ViewNoiseData
    {
        public ViewMAPODData() : base("X", "NumPoints", "PointValues", "UniformR2", "NormalR2", "LogNormalR2", "WeibullR2")
        {
        }
    }
}
