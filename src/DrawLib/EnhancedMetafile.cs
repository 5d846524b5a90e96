using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Picture of a given size to draw on. Metafile recording does not work under libgdiplus, so the picture is a
    /// 32 bpp ARGB bitmap (transparent at start): Graphics draws on it, MemoryStream hands it back as PNG bytes and
    /// Draw puts it scaled onto another Graphics.
    /// </summary>
    public sealed class EnhancedMetafile : IDisposable
    {
        #region Fields
        private readonly Bitmap bitmap;
        private readonly Graphics graphics;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the picture
        /// </summary>
        /// <param name="width">width [px]</param>
        /// <param name="height">height [px]</param>
        public EnhancedMetafile(int width, int height)
        {
            bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            graphics = Graphics.FromImage(bitmap);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Graphics drawing on the picture
        /// </summary>
        public Graphics Graphics
        {
            get { return graphics; }
        }

        /// <summary>
        /// The picture drawn so far as PNG: a new stream at position 0 on every read, still usable after Dispose
        /// </summary>
        public MemoryStream MemoryStream
        {
            get
            {
                graphics.Flush(FlushIntention.Sync);
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                return stream;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draws the picture scaled into the rectangle (x, y, width, height) of g
        /// </summary>
        public void Draw(Graphics g, int x, int y, int width, int height)
        {
            graphics.Flush(FlushIntention.Sync);
            g.DrawImage(bitmap, new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// Releases the graphics and the bitmap
        /// </summary>
        public void Dispose()
        {
            graphics.Dispose();
            bitmap.Dispose();
        }
        #endregion
    }
}
