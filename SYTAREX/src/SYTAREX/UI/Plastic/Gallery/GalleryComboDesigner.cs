/*
 * Designer for the gallery combo that keeps the base snap lines and adds a baseline 15 pixels from
 * the top, so the form designer can line the combo's text up with other controls' text.
 */
using System.Windows.Forms.Design;

namespace SYTAREX.UI.Plastic.Gallery
{
    class GalleryComboDesigner : ControlDesigner
    {
        //----------------------------------------------------------

        /// <summary>
		/// returns the snaplines that represent the control's baseline.
		/// </summary>
		public override System.Collections.IList SnapLines
        {
            get
            {
                System.Collections.IList snapLines = base.SnapLines;
                snapLines.Add(new System.Windows.Forms.Design.Behavior.SnapLine(System.Windows.Forms.Design.Behavior.SnapLineType.Baseline, 15));
                return snapLines;
            }
        }
        //----------------------------------------------------------
    }
}
