/*
 * Holds one picture as encoded bytes in a memory stream, together with a decoded Bitmap cache
 * filled on first use and a separate placement rectangle. Pictures arrive as an image, a byte
 * array, a Base64 string or a file. Each of these paths clears the cache, and most run a size
 * check that re-encodes the bytes as PNG when that makes them clearly smaller, then resize the
 * rectangle to the pixel dimensions. The byte and Base64 views read back the stored bytes, while
 * the position properties move or size only the rectangle, never the pixels.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// This class contains an image, but also supplies PNG compression
    /// 
    /// This is so PNGs that are uploaded can be stored minimally in the database
    /// </summary>
    public class CompressedImage
    {
        #region constructors

        ImageFormat format = ImageFormat.Png;

        /// <summary>
        /// Stores the image as PNG bytes but skips CheckImageCompression, so the bytes stay as the
        /// encoder wrote them; a null image leaves an empty stream, which Image then reads back as
        /// null.
        /// </summary>
        public void SetImageNoCompress(Image image)
        {
            _decompressed = null;
            _stream = new MemoryStream();
            if (image != null)
            {
                image.Save(_stream, ImageFormat.Png);
            }
            ResetSize();
        }

        #endregion

        #region Properties
        public Image Image
        {
            get
            {
                if (_stream == null)
                    return null;
                if (_stream.Length == 0)
                    return null;
                try
                {
                    // The picture is decoded once and cached; the Bitmap is built on _stream,
                    // which GDI+ needs to stay open for the bitmap's lifetime, and no code here
                    // disposes it.
                    if (_decompressed == null)
                    {
                        _stream.Seek(0, SeekOrigin.Begin);
                        _decompressed = new Bitmap(_stream);
                    }

                    return _decompressed;
                }
                catch
                {
                    // Bytes that are not a decodable image give null instead of an exception.
                    return null;
                }  
            }
            set
            {
                _decompressed = null;
                _stream = new MemoryStream();
                if (value != null)
                {
                    // Any image is re-encoded as PNG before the size check.
                    value.Save(_stream, ImageFormat.Png);

                    CheckImageCompression();
                }

                ResetSize();
            }
        }

        public byte[] Blob
        {
            get
            {
                if (_stream == null)
                    return new byte[0];

                // ToArray returns a copy, so changing the returned array does not alter the stored
                // picture.
                return _stream.ToArray();
            }
            set
            {
                _decompressed = null;
                if (value != null)
                {
                    // Bytes are kept in whatever format they arrive in, until
                    // CheckImageCompression replaces them with a smaller PNG.
                    _stream = new MemoryStream(value);

                    CheckImageCompression();
                }

                ResetSize();
            }
        }

        public string Base64
        {
            get
            {
                if (_stream == null)
                    return null;
                else
                {
                    return Convert.ToBase64String(_stream.ToArray());
                }
            }
            set
            {
                // Null clears both the stream and the cache, after which Blob returns an empty
                // array and Image returns null.
                if (value == null)
                {
                    _decompressed = null;
                    _stream = null;
                }
                else
                {
                    _decompressed = null;
                    _stream = new MemoryStream(Convert.FromBase64String(value));

                    CheckImageCompression();

                    ResetSize();
                }
            }
        }

        public int Left
        {
            // The position properties change only _rect, a placement box independent of the
            // pixels; ResetSize puts it back to 0,0 and the image size.
            get { return _rect.X; }
            set { _rect.X = value; }
        }

        public int Right
        {
            get { return _rect.Right; }
            // Setting Right or Bottom moves the box and keeps its size: with Width 100, setting
            // Right to 300 sets X to 200.
            set { _rect.X = value - _rect.Width; }
        }

        public int Top
        {
            get { return _rect.Y; }
            set { _rect.Y = value; }
        }

        public int Bottom
        {
            get { return _rect.Bottom; }
            set { _rect.Y = value - _rect.Height; }
        }

        public int Width
        {
            get { return _rect.Width; }
            set { _rect.Width = value; }
        }

        public int Height
        {
            get { return _rect.Height; }
            set { _rect.Height = value; }
        }

        public Rectangle ScaleRectangle
        {
            // Returns a copy of the struct, so changing it does not move the stored box.
            get { return _rect; }
        }

        public Rectangle ImageRectangle
        {
            get 
            {
                // Reading Image first makes sure _decompressed has been decoded before its size is
                // used.
                if (Image == null)
                    return new Rectangle();
                return new Rectangle(0, 0, _decompressed.Width, _decompressed.Height);
            }
        }

        #endregion Properties

        #region Operations

        public void FileLoad(string FileName)
        {
            _decompressed = null;

            FileStream file = File.OpenRead(FileName);

            _stream = new MemoryStream();

            _stream.SetLength(file.Length);
            // SetLength sizes the stream, and GetBuffer exposes its underlying array, so the
            // file's bytes are copied straight into it, undecoded, before the compression check.
            file.Read(_stream.GetBuffer(), 0, (int)file.Length);

            _stream.Flush();

            file.Close();

            CheckImageCompression();

            ResetSize();
        }

        public void FileSave(string FileName)
        {
            // Saves the decoded picture in the format chosen from the file extension, so the
            // file's format can differ from that of the stored bytes.
            Image.Save(FileName, GetImageFormat(FileName));
        }

        #endregion Operations

        #region Helpers

        private static ImageFormat GetImageFormat(string FileName)
        {
            if (FileName.LastIndexOf(".") <= 0)
                return ImageFormat.Bmp;

            // Example: photo.JPG gives .jpg and so Jpeg; unknown extensions fall back to Bmp.
            switch (FileName.Substring(FileName.LastIndexOf(".")).ToLower())
            {
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".emf":
                    return ImageFormat.Emf;
                case ".exif":
                    return ImageFormat.Exif;
                case ".gif":
                    return ImageFormat.Gif;
                case ".ico":
                    return ImageFormat.Icon;
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".jpg":
                    return ImageFormat.Jpeg;
                case ".png":
                    return ImageFormat.Png;
                case ".tif":
                    return ImageFormat.Tiff;
                case ".wmf":
                    return ImageFormat.Wmf;
                default:
                    return ImageFormat.Bmp;
            }
        }

        private int RAWImageSize()
        {
            // this routine computes the image size if it was saved with no compression
            // its really a guideline, could be wrong for the extraordinary case

            Image image = Image;
            // Pixel formats not listed below, such as indexed ones, count as one byte per pixel.
            int BytesPerPixel = 1;

            if (image == null)
                return 0;

            if ((image.PixelFormat == PixelFormat.Format16bppArgb1555) ||
                (image.PixelFormat == PixelFormat.Format16bppGrayScale) ||
                (image.PixelFormat == PixelFormat.Format16bppRgb555) ||
                (image.PixelFormat == PixelFormat.Format16bppRgb565))
            {
                BytesPerPixel = 2;
            }

            if (image.PixelFormat == PixelFormat.Format24bppRgb)
                BytesPerPixel = 3;

            if ((image.PixelFormat == PixelFormat.Format32bppArgb) ||
                (image.PixelFormat == PixelFormat.Format32bppPArgb) ||
                (image.PixelFormat == PixelFormat.Format32bppRgb))
            {
                BytesPerPixel = 4;
            }

            if (image.PixelFormat == PixelFormat.Format48bppRgb)
                BytesPerPixel = 6;

            if ((image.PixelFormat == PixelFormat.Format64bppArgb) ||
                (image.PixelFormat == PixelFormat.Format64bppPArgb))
            {
                BytesPerPixel = 8;
            }

            // Example: a 100 by 50 image in 32bpp ARGB gives 100 x 50 x 4 = 20000 bytes.
            return image.Width * image.Height * BytesPerPixel;
        }

        private void CheckImageCompression()
        {
            // This routine "cleans" up the picture, meaning that it will
            // decompress it and then recompress it using a standard png
            // this has two benefits:

            // 1.   Some pngs are smaller because they "fishmark" darn it
            // 2.   The saved ability to clone the image

            int RAWSize = RAWImageSize();

            // RAWImageSize reads Image, so the bitmap is already decoded here. Re-encoding is
            // tried only when the stored bytes exceed 40% of the raw size, and is kept only when
            // the new PNG is under 80% of the old length. Example: a raw size of 20000 gives a
            // threshold of 8000; 10000 stored bytes trigger a re-encode, which replaces them only
            // if it comes out below 8000 bytes.
            if (RAWSize > 0 && _stream.Length > (RAWSize * 0.4f))
            {
                // try to fix

                Image DecompressedImage = Image;
                MemoryStream CompressedStream = new MemoryStream();
                DecompressedImage.Save(CompressedStream, ImageFormat.Png);
                if (_stream.Length * 0.8f > CompressedStream.Length)
                    _stream = CompressedStream;
            }
        }

        #endregion Helpers

        #region Convenience Properties

        public void ResetSize()
        {
            // When the bytes cannot be decoded, the rectangle keeps its previous value.
            if (Image != null)
                _rect = new Rectangle(0, 0, _decompressed.Width, _decompressed.Height);
        }

        public CompressedImage Clone()
        {
            CompressedImage Image = new CompressedImage();

            // The copy gets its own bitmap and byte array, with the box reset to the full image;
            // if nothing has been decoded yet, the result is an empty instance.
            if (this._decompressed != null)
            {
                Image._decompressed = (Bitmap)this._decompressed.Clone();
                Image._stream = new MemoryStream(this._stream.ToArray());
                Image._rect = new Rectangle(0, 0, this._decompressed.Width, this._decompressed.Height);
                Image.format = this.format;
            }

            return Image;
        }

        public void RotateFlip(RotateFlipType y)
        {
            // Needs a decoded bitmap, so Image must have been read beforehand; the cached bitmap
            // is rotated in place and the stored bytes are rewritten from it as PNG, while _rect
            // is left unchanged.
            this._decompressed.RotateFlip(y);
            this._stream = new MemoryStream();
            this._decompressed.Save(this._stream, ImageFormat.Png);
        }

        #endregion Convenience Properties

        #region Member Variables

        /// <summary>
        /// The decoded form of _stream, cleared whenever the bytes are replaced.
        /// </summary>
        Bitmap _decompressed;
        /// <summary>
        /// The encoded picture bytes, the single source for Blob, Base64 and decoding.
        /// </summary>
        MemoryStream _stream;
        Rectangle _rect;

        #endregion Member Variables
    }
}
