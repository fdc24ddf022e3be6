/*
 * Holds one tip's text and image, and keeps Title and Description split from the text at its first
 * line break.
 */
namespace SYTAREX.UI.Popups;

using System.Drawing;

internal class ToolTipInfo
{
    // Fields
    private string _strToolTip = "";
    public Bitmap Image;
    public string Description = "";
    public string Title = "";

    // Properties
    public string TipText
    {
        get
        {
            return this._strToolTip;
        }
        // \r\n is collapsed to \n before every \n is expanded, so existing pairs do not become
        // \r\r\n.
        set
        {
            // Force \r\n usage to be consistent throughout SuperTooltips
            this._strToolTip = value.Replace("\r\n", "\n").Replace("\n", "\r\n");

            // Check for Title\r\nDescription
            if (this._strToolTip.Contains("\r\n"))
            {
                // Text up to the first \r\n becomes the title and the rest becomes the
                // description. Example: "A\nB\r\nC" is normalized to "A\r\nB\r\nC", giving title
                // "A" and description "B\r\nC".
                this.Title = this._strToolTip.Substring(0, this._strToolTip.IndexOf("\r\n"));
                this.Description = this._strToolTip.Substring(this._strToolTip.IndexOf("\r\n") + 2);
            }
            else
            {
                this.Title = this._strToolTip;
                this.Description = "";
            }
        }
    }

    public ToolTipInfo(string TipText)
    {
        this.TipText = TipText;
    }
}
