namespace SYTAREX.UI.Style
{
    /// <summary>The owner of a sytarexColorPickerPalette; the palette calls it as the pointer previews, picks or changes alpha.</summary>
    public interface IColorPicker
    {
        void ColorPreview();
        void ColorReset();
        void ColorChanged();
        void AlphaChanged();
    }
}
