using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// A block of text entries, one colour per entry, placed INSIDE an area (origin, width, height) at one of the
    /// positions of the 3 x 3 alignment grid, 3 px from the edges. Direction.Horizontal stacks the entries from top
    /// to bottom, Direction.Vertical puts them side by side from left to right (the text itself is always horizontal).
    /// On request each entry gets a short line sample in its colour before the text (legend) and the block a grey
    /// border (grey shows on light and dark backgrounds; there is no border colour setter).
    /// </summary>
    public class DrawLabel
    {
        #region Constants
        private const float Padding = 3f;
        #endregion

        #region Fields
        private PointF origin;
        private int areaWidth;
        private int areaHeight;
        private List<string> labels;
        private List<Color> colors;
        private Alignment alignment = Alignment.UpperLeft;
        private Direction direction = Direction.Horizontal;
        private float fontSize;
        private Required lineRequest = Required.NO;
        private Required borderRequest = Required.NO;
        #endregion

        #region Setters
        /// <summary>
        /// Area the block is placed in
        /// </summary>
        public void SetOrigin(PointF origin, int width, int height)
        {
            this.origin = origin;
            areaWidth = width;
            areaHeight = height;
        }

        /// <summary>
        /// Font size [pt] (0 or less: 9 pt); the font is the generic sans-serif one
        /// </summary>
        public void SetFontSize(int size)
        {
            fontSize = size;
        }

        /// <summary>
        /// Texts, their colours (a missing colour repeats the last one, none: black), position and stacking direction
        /// </summary>
        public void SetLabel(List<string> labels, List<Color> colors, Alignment align, Direction direction)
        {
            this.labels = labels;
            this.colors = colors;
            alignment = align;
            this.direction = direction;
        }

        /// <summary>
        /// Draw a line sample in the entry's colour before each text
        /// </summary>
        public void SetLineRequest(Required r)
        {
            lineRequest = r;
        }

        /// <summary>
        /// Draw a border around the block
        /// </summary>
        public void SetBorderRequest(Required r)
        {
            borderRequest = r;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the block (width and height of the canvas are not needed)
        /// </summary>
        public void Draw(Graphics g, int width, int height)
        {
            if (labels == null || labels.Count == 0)
            {
                return;
            }
            using (Font font = DrawUtility.CreateFont(null, fontSize))
            {
                bool lines = lineRequest == Required.YES;
                float sample = lines ? font.Height * 2f : 0f;
                SizeF[] sizes = new SizeF[labels.Count];
                float blockWidth = 0f;
                float blockHeight = 0f;
                for (int i = 0; i < labels.Count; i++)
                {
                    sizes[i] = g.MeasureString(labels[i] ?? string.Empty, font);
                    sizes[i].Width += sample;
                    if (direction == Direction.Vertical)
                    {
                        blockWidth += sizes[i].Width + (i > 0 ? font.Height : 0f);
                        blockHeight = Math.Max(blockHeight, sizes[i].Height);
                    }
                    else
                    {
                        blockWidth = Math.Max(blockWidth, sizes[i].Width);
                        blockHeight += sizes[i].Height;
                    }
                }

                PointF corner = Place(blockWidth, blockHeight);
                float x = corner.X;
                float y = corner.Y;
                for (int i = 0; i < labels.Count; i++)
                {
                    Color color = colors == null || colors.Count == 0 ? Color.Black : colors[Math.Min(i, colors.Count - 1)];
                    using (Pen pen = new Pen(color))
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        if (lines)
                        {
                            float lineY = y + sizes[i].Height / 2f;
                            g.DrawLine(pen, x + 2f, lineY, x + sample - 4f, lineY);
                        }
                        g.DrawString(labels[i] ?? string.Empty, font, brush, x + sample, y);
                    }
                    if (direction == Direction.Vertical)
                    {
                        x += sizes[i].Width + font.Height;
                    }
                    else
                    {
                        y += sizes[i].Height;
                    }
                }

                if (borderRequest == Required.YES)
                {
                    using (Pen pen = new Pen(Color.Gray))
                    {
                        g.DrawRectangle(pen, corner.X - 2f, corner.Y - 1f, blockWidth + 4f, blockHeight + 2f);
                    }
                }
            }
        }
        #endregion

        #region Private helpers
        /// <summary>
        /// Top-left corner of a block of the given size at the alignment position
        /// </summary>
        private PointF Place(float blockWidth, float blockHeight)
        {
            float left = origin.X + Padding;
            float right = origin.X + areaWidth - Padding - blockWidth;
            float centerY = origin.Y + (areaHeight - blockHeight) / 2f;
            float bottom = origin.Y + areaHeight - Padding - blockHeight;
            float top = origin.Y + Padding;
            switch (alignment)
            {
                case Alignment.UpperRight:
                    return new PointF(right, top);
                case Alignment.MiddleLeft:
                    return new PointF(left, centerY);
                case Alignment.MiddleRight:
                    return new PointF(right, centerY);
                case Alignment.BOTTOMLEFT:
                    return new PointF(left, bottom);
                case Alignment.SouthEast:
                    return new PointF(right, bottom);
                default:
                    return new PointF(left, top);
            }
        }
        #endregion
    }
}
