/*
 * Keeps graph appearance settings as typed properties over the PropsBase indexer: two bool flags,
 * four System.Drawing colours, a line-colour switch, three text labels and two float sizes. Each
 * getter casts the object stored under its Item key to the type its PropItem attribute names. Each
 * setter stores the value under that same key, so the attribute, the property and the stored value
 * must share one type.
 */
using System.Drawing;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class GraphDisplayProp : PropsBase
    {
        public GraphDisplayProp()
            : base(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// None of the members has an explicit value, so they take int values 0 to 11 in
        /// declaration order.
        /// </summary>
        [PropsEnum]
        public enum Item : int
        {
            [PropItem(typeof(bool))]
            Intensity,

            [PropItem(typeof(bool))]
            Wavelenth,

            [PropItem(typeof(Color))]
            GridColor,

            [PropItem(typeof(Color))]
            GraphInBkgColor,

            [PropItem(typeof(Color))]
            GraphOutBkgColor,

            [PropItem(typeof(Color))]
            AxisColor,

            [PropItem(typeof(bool))]
            UseLineColor,

            [PropItem(typeof(string))]
            GraphTitle,

            [PropItem(typeof(string))]
            IntensityAxisLabel,

            [PropItem(typeof(string))]
            WavelenthAxisLabel,

            [PropItem(typeof(float))]
            SpectrumLineWidth,

            [PropItem(typeof(float))]
            GraphFontSize
        }

        public bool Intensity
        {
            get { return (bool)this[Item.Intensity]; }
            set { this[Item.Intensity] = value; }
        }

        public bool Wavelenth
        {
            get { return (bool)this[Item.Wavelenth]; }
            set { this[Item.Wavelenth] = value; }
        }

        public Color GridColor
        {
            // Color is a struct, so this getter unboxes; an empty slot throws here instead of
            // giving Color.Empty.
            get { return (Color)this[Item.GridColor]; }
            set { this[Item.GridColor] = value; }
        }

        public Color GraphInBkgColor
        {
            get { return (Color)this[Item.GraphInBkgColor]; }
            set { this[Item.GraphInBkgColor] = value; }
        }

        public Color GraphOutBkgColor
        {
            get { return (Color)this[Item.GraphOutBkgColor]; }
            set { this[Item.GraphOutBkgColor] = value; }
        }

        public Color AxisColor
        {
            get { return (Color)this[Item.AxisColor]; }
            set { this[Item.AxisColor] = value; }
        }

        public bool UseLineColor
        {
            get { return (bool)this[Item.UseLineColor]; }
            set { this[Item.UseLineColor] = value; }
        }

        public string GraphTitle
        {
            // Casting to string is a reference cast, so unlike the value-typed getters this
            // returns null when the slot holds null.
            get { return (string)this[Item.GraphTitle]; }
            set { this[Item.GraphTitle] = value; }
        }

        public string IntensityAxisLabel
        {
            get { return (string)this[Item.IntensityAxisLabel]; }
            set { this[Item.IntensityAxisLabel] = value; }
        }

        public string WavelenthAxisLabel
        {
            get { return (string)this[Item.WavelenthAxisLabel]; }
            set { this[Item.WavelenthAxisLabel] = value; }
        }

        public float SpectrumLineWidth
        {
            // Unboxing must match the boxed type exactly, so a double stored in this slot through
            // the indexer fails the float cast even when the number would fit.
            get { return (float)this[Item.SpectrumLineWidth]; }
            set { this[Item.SpectrumLineWidth] = value; }
        }

        public float GraphFontSize
        {
            get { return (float)this[Item.GraphFontSize]; }
            set { this[Item.GraphFontSize] = value; }
        }
    }
}
