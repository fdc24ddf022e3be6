/*
 * Two static readers load byte blobs from embedded manifest resources, whose names are stored as
 * Base64 and turned into UTF-8 text in each type initializer, then read values at offsets the
 * caller gives. BlobReader reads fixed-size numbers with BitConverter and copies length-prefixed
 * blocks into arrays, while StringTable reads length-prefixed UTF-16 strings and interns them.
 * Both use the same one-, two- or four-byte size prefix.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;

namespace LicenseResources
{
	internal class BlobReader
	 {
		internal static readonly byte[] Data;
		internal readonly int DataSize;
	
		static BlobReader()
        {
            if (Data == null)
            {
                string resName = "aWNjU29mdExpY2Vuc2Ul";
                byte[] resB = Convert.FromBase64String(resName);
                resName = Encoding.UTF8.GetString(resB, 0, resB.Length);
                // GetManifestResourceStream returns null when no resource has that name, and that
                // null is passed on to ReadResource.
                Stream grs = Assembly.GetExecutingAssembly().GetManifestResourceStream(resName);
                Data = ResourceStreamReader.ReadResource(97L, grs);
            }
        }

        public BlobReader()
        {
        }
        /// <summary>
        /// Offsets are byte positions in Data and must leave room for the whole value; BitConverter
        /// uses the machine's byte order.
        /// </summary>
        internal static int ReadInt32(int offset)
		{
			return BitConverter.ToInt32 (Data, offset);
		}
		internal static long ReadInt64(int offset)
		{
			return BitConverter.ToInt64 (Data, offset);
		}
		internal static float ReadSingle(int offset)
		{
			return BitConverter.ToSingle (Data, offset);
		}
		internal static double ReadDouble(int offset)
		{
			return BitConverter.ToDouble (Data, offset);
		}
		internal static void CopyBlock(Array destination, int offset)
		{
			int size = 0;
			// Top bit clear gives a one-byte size of 0 to 127; bits 10 give a 14-bit size, so 0x81
			// 0x02 becomes (0x01 << 8) | 0x02 = 258; bits 11 give a 30-bit size from four bytes.
			if ((Data[offset] & 0x80) == 0)
			{
				size = Data[offset];
				offset += 1;
			}
			else if ((Data[offset] & 0x40) == 0)
			{
				size = (Data[offset] & 0xFF7F) << 8;
				size |= Data[offset + 1];
				offset += 2;
			}
			else
			{
				size = (Data[offset] & 0xFF3F) << 24;
				size |= Data[offset + 1] << 16;
				size |= Data[offset + 2] << 8;
				size |= Data[offset + 3];
				offset += 4;
			}
			// A zero size copies nothing and leaves the destination as it was.
			if (size < 1)
			{
				return;
			}
			// Size counts bytes, not elements, and they are written from the destination's start.
			Buffer.BlockCopy (Data, offset, destination, 0, size);
		}
	}
	
	internal class StringTable
	{
		internal static readonly byte[] Data;
		
		static StringTable()
        {
            if (Data == null)
            {
                string resName = "aWNjU29mdExpY2Vuc2Uk";
                byte[] resB = Convert.FromBase64String(resName);
                resName = Encoding.UTF8.GetString(resB, 0, resB.Length);
                Stream grs = Assembly.GetExecutingAssembly().GetManifestResourceStream(resName);
                Data = ResourceStreamReader.ReadResource(97L, grs);
            }
        }
		
		public StringTable()
		{
		}
		
		internal static string ReadString(int offset)
		{
			int size = 0;
			if ((Data[offset] & 0x80) == 0)
			{
				size = Data[offset];
				offset += 1;
			}
			else if ((Data[offset] & 0x40) == 0)
			{
				size = (Data[offset] & 0xFF7F) << 8;
				size |= Data[offset + 1];
				offset += 2;
			}
			else
			{
				size = (Data[offset] & 0xFF3F) << 24;
				size |= Data[offset + 1] << 16;
				size |= Data[offset + 2] << 8;
				size |= Data[offset + 3];
				offset += 4;
			}
			if (size < 1)
			{
				return string.Empty;
			}
			// Size is a byte count, so 6 bytes give three characters; interning returns one shared
			// instance for equal strings.
			string resS = Encoding.Unicode.GetString(Data, offset, size);
			return string.Intern(resS);
		}
	}
}
