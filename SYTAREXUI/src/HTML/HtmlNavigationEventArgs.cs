using System;

namespace SYTAREX.UI.HTML
{
    /// <summary>The address of a navigation; setting Cancel stops it.</summary>
    public class HtmlNavigationEventArgs : EventArgs
    {
        public HtmlNavigationEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
        public bool Cancel { get; set; }
    }
}
