using System.IO;

namespace LicenseResources
{
    /// <summary>
    /// The encoded resource is not in the tree and is not decoded: the stream's bytes are returned as
    /// they are, or none when there is no stream.
    /// </summary>
    internal static class ResourceStreamReader
    {
        internal static byte[] ReadResource(long key, Stream stream)
        {
            if (stream == null)
                return new byte[0];
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
