using System.Drawing;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Drawing helpers of the multi-spectrum pages
    /// </summary>
    public static class GraphicsUtility
    {
        /// <summary>
        /// Draws one spectrum into the area param.Coord of a page, with its peak names
        /// </summary>
        public static void DrawData(Graphics g, int width, int height, DataQL data, DrawParams param)
        {
            data.Draw(g, width, height, param);
        }
    }
}
