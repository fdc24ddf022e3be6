namespace SYTAREX.UI
{
    /// <summary>A length held in millimeters.</summary>
    public struct Length
    {
        public Length(double Millimeters)
        {
            this.Millimeters = Millimeters;
        }

        public double Millimeters { get; }
    }
}
