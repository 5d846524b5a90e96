/*
 * Draws a spectral-extraction graph: the GraphQL base draws the graph itself, and this class then
 * adds two unit labels on top, intensity at bottom-left and wavelength at top-right. SetDrawParams
 * must run before Draw, because both labels are placed in the region it copies from the parameters
 * into origin, width and height.
 */
using DC = Calvetix.XB.Epma.Data.DataConstants;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Base.Gui;
using Calvetix.XB.Epma.Base.Data;
using Calvetix.XB.Epma.Base.Render;
using Calvetix.XB.Epma.CalcLib;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.Props;
using System.Drawing;
using Calvetix.XB.Epma.DrawLib;

namespace Calvetix.XB.Epma.Data
{
    class GraphQLSpectalExtraction : GraphQL
    {
        private PointF origin;  // 子領域原点
        private int width;      // 描画グラフ領域幅
        private int height;     // 描画グラフ領域高さ

        public override void Draw(Graphics g, int width, int height)
        {
            base.Draw(g, width, height);

            // The labels come after the base drawing so that they paint over it rather than under
            // it.
            DrawSpectExtractionLabel( g);
        }

        public void SetDrawParams(DrawParams param)
        {
            // 領域座標
            origin = new PointF(param.Coord.X, param.Coord.Y);
            width = param.Coord.Width;
            height = param.Coord.Height;

            // The local region fields are filled before the base receives the same parameters; the
            // label drawing reads only these fields and drawParams.
            base.SetDrawParams(param);
        }

        private void DrawSpectExtractionLabel( Graphics graphics)
        {
            List<string> vLabel = new List<string>();
            List<Color> vLabelColor = new List<Color>();
            Alignment align;

            // Each DrawLabel takes one list of texts and one matching list of colours, so each
            // label here is a single entry; the unit string X is shown as "(X)".
            vLabel.Add("(" + this.drawParams.IntUnit + ")");
            vLabelColor.Add( this.drawParams.AxisColor);

            // 強度単位
            align = Alignment.BOTTOMLEFT;

            // 単位
            DrawLabel intensityUnitLabel = new DrawLabel();
            // Both labels use the same region and differ only in alignment, which pins one to the
            // bottom-left corner and the other to the top-right.
            intensityUnitLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height);
            intensityUnitLabel.SetFontSize(this.drawParams.FontSize);
            intensityUnitLabel.SetLabel(vLabel, vLabelColor, align, Direction.HORZ);
            intensityUnitLabel.Draw(graphics, this.width, this.height);

            // New lists are made so that the second label carries only the wavelength unit entry.
            vLabel = new List<string>();
            vLabelColor = new List<Color>();
            vLabel.Add("(" + this.drawParams.WLUnit + ")");
            vLabelColor.Add(this.drawParams.AxisColor);

            // X軸単位
            align = Alignment.TOPRIGHT;

            // X軸単位
            DrawLabel wavelengthUnitLabel = new DrawLabel();
            wavelengthUnitLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height);
            wavelengthUnitLabel.SetFontSize(this.drawParams.FontSize);
            wavelengthUnitLabel.SetLabel(vLabel, vLabelColor, align, Direction.HORZ);
            wavelengthUnitLabel.Draw(graphics, this.width, this.height);
        }
    }
}
