/*
 * Draws into real bitmaps and reads the pixels back to check the graph drawer, the metafile
 * wrapper and the axis step rounding. The graph test draws a red line over a white background,
 * then scans pixels to find where the line landed. Those rows and columns are compared with
 * positions worked out from the plot rectangle and the axis ranges, once for each draw direction.
 * The metafile test paints a rectangle, keeps the stream past disposal and decodes it as an image.
 * The step theory checks each rounded maximum against its step.
 */
using System;
using System.Drawing;
using System.IO;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Props;
using Xunit;

namespace Epma.Tests
{
    public class DrawLibTests
    {
        #region Helpers
        private static readonly Color LineColor = Color.FromArgb(255, 255, 0, 0);

        private static bool IsLine(Color c)
        {
            // Alpha is ignored, but the RGB match is exact, so edge pixels blended with the white
            // background do not count as line pixels.
            return c.R == 255 && c.G == 0 && c.B == 0;
        }

        /// <summary>
        /// Rows of the line pixels in one column
        /// </summary>
        private static int[] LineRows(Bitmap bitmap, int column)
        {
            int first = -1;
            int last = -1;
            for (int y = 0; y < bitmap.Height; y++)
            {
                if (IsLine(bitmap.GetPixel(column, y)))
                {
                    first = first < 0 ? y : first;
                    last = y;
                }
            }
            // Both entries stay -1 when the column has no line pixel; otherwise they hold the
            // topmost and bottom-most hit rows.
            return new[] { first, last };
        }
        #endregion

        /// <summary>
        /// The plot is 300 px wide for x 2..8, so one unit of x is 50 px. NORMAL puts x = 8 at
        /// column 60, so x = 4 lands at 60 + 4 * 50 = 260. Left2Right puts x = 2 there, so x = 4
        /// lands at 60 + 2 * 50 = 160.
        /// </summary>
        [Theory]
        [InlineData(DrawDirection.NORMAL, 260)]
        [InlineData(DrawDirection.Left2Right, 160)]
        public void DrawGraph_DrawsLineInsidePlot_InTheDirectionAsked(DrawDirection direction, int columnOfX4)
        {
            // plot 300 x 200 at (60, 20); x 2..8, y 0..100; the data run past both ranges and must be clipped
            DrawParams param = new DrawParams();
            param.Coord.X = 60;
            param.Coord.Y = 20;
            param.Coord.Width = 300;
            param.Coord.Height = 200;
            param.LineColor = LineColor;
            param.DrawDirection = direction;
            double[] x = new double[100];
            double[] y = new double[100];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 10.0 - 0.1 * i;  // index 0 is the longest wavelength
                y[i] = 1.5 * i;         // rising with the index
            }

            using (Bitmap bitmap = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    DrawGraph graph = new DrawGraph();
                    graph.SetDrawParams(param);
                    graph.SetXValuesXminXmax(x, 2.0, 8.0);
                    graph.SetYValuesYminYmax(y, 0.0, 100.0);
                    graph.Draw(g, bitmap.Width, bitmap.Height);
                }

                int count = 0;
                for (int px = 0; px < bitmap.Width; px++)
                {
                    for (int py = 0; py < bitmap.Height; py++)
                    {
                        if (IsLine(bitmap.GetPixel(px, py)))
                        {
                            count++;
                            // The plot rectangle covers columns 60 to 359 and rows 20 to 219. Any
                            // point drawn for x outside 2..8, or for y above 100, lands outside it
                            // and fails here.
                            Assert.InRange(px, 60, 359);
                            Assert.InRange(py, 20, 219);
                        }
                    }
                }
                // Without this check, a blank bitmap would pass the range checks above.
                Assert.True(count > 100);

                // x = 4 is index 60, y = 90: row 220 - 0.9 * 200 = 40
                int[] rows = LineRows(bitmap, columnOfX4);
                Assert.InRange(rows[0], 35, 45);
                Assert.InRange(rows[1], 35, 45);

                // NORMAL: x = 8 at the left edge (y = 30, row 160); Left2Right: there x = 2, y = 120, above the plot
                int[] left = LineRows(bitmap, 62);
                // Column 62 is two pixels inside the left edge. In NORMAL that is x = 7.96, about
                // index 20, y about 30.6, so row about 159. In Left2Right it is x = 2.04, y about
                // 119, which clipping removes, so the column is empty.
                if (direction == DrawDirection.NORMAL)
                {
                    Assert.InRange(left[0], 150, 170);
                }
                else
                {
                    Assert.Equal(-1, left[0]);
                }
            }
        }

        [Fact]
        public void EnhancedMetafile_GivesPngOfItsSize_UsableAfterDispose()
        {
            MemoryStream stream;
            using (EnhancedMetafile emf = new EnhancedMetafile(120, 80))
            {
                emf.Graphics.FillRectangle(Brushes.Blue, 10, 10, 50, 30);
                // The stream is read only after Dispose, so this fails if disposing the metafile
                // closes or discards it.
                stream = emf.MemoryStream;
            }

            using (Image image = Image.FromStream(stream))
            using (Bitmap bitmap = new Bitmap(image))
            {
                Assert.Equal(120, image.Width);
                Assert.Equal(80, image.Height);
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
                // Alpha 0 outside the filled rectangle means the image keeps a transparent
                // background instead of a painted one.
                Assert.Equal(0, bitmap.GetPixel(100, 70).A);
            }
        }

        /// <summary>
        /// The cases show the rounding. 734 becomes 800 in 8 steps of 100. 1000 stays 1000 in 10
        /// steps of 100. 1001 becomes 1200 in 6 steps of 200. 0.73 becomes 0.8 in steps of 0.1.
        /// Zero and negative maxima come back unchanged with step 0.
        /// </summary>
        [Theory]
        [InlineData(734.0, 800.0, 100.0)]
        [InlineData(1000.0, 1000.0, 100.0)]
        [InlineData(1001.0, 1200.0, 200.0)]
        [InlineData(12.0, 12.0, 2.0)]
        [InlineData(0.73, 0.8, 0.1)]
        [InlineData(0.0, 0.0, 0.0)]
        [InlineData(-5.0, -5.0, 0.0)]
        public void ModifyStepValue_RoundsUpToAMultipleOfANiceStep(double max, double expectedMax, double expectedStep)
        {
            double value = max;
            double step = DrawUtility.ModifyStepValue(ref value);

            Assert.Equal(expectedMax, value, 10);
            Assert.Equal(expectedStep, step, 10);
            // A zero step would make the division meaningless, so only positive steps check that
            // the maximum is a whole count of 1 to 10 steps.
            if (step > 0.0)
            {
                double steps = value / step;
                Assert.Equal(Math.Round(steps), steps, 9);
                Assert.InRange(steps, 1.0, 10.0);
            }
        }
    }
}
