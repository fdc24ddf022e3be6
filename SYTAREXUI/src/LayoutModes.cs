namespace SYTAREX.UI
{
	/// <summary>
	/// Defines various layout (visual) Modes
	/// </summary>
	public enum LayoutModes
	{
		/// <summary>Horizontal and/or Vertical scrollbars to view contents</summary>
		Scrollbars,
		/// <summary>Height of drawing area adjusted to fit contents</summary>
		AdjustHeight
	}

}
