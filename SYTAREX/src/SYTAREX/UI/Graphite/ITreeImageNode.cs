/*
 * Contract for tree nodes that expose a read-only image.
 */
using System.Drawing;

namespace SYTAREX.UI.Graphite
{
    internal interface ITreeImageNode
    {
        Image Image { get; }
    }
}
