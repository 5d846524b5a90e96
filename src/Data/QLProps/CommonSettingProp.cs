/*
 * Groups six settings as typed properties over the PropsBase indexer: a waveform type, three bool
 * flags, and the units for the X and Y axes. Each property reads and writes the slot keyed by its
 * Item member. The getter casts the stored object back to the type named in that member's PropItem
 * attribute, so the attribute, the property and the stored value must share one type.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class CommonSettingProp : PropsBase
    {
        public CommonSettingProp()
            : base(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// Item has int as its underlying type and no explicit values, so the members take 0 to 5
        /// in declaration order; inserting or reordering members changes the numbers of those after
        /// them.
        /// </summary>
        [PropsEnum]
        public enum Item : int
        {
            [PropItem(typeof(Calvetix.XB.Epma.Types.WaveformType))]
            WaveformType,

            [PropItem(typeof(bool))]
            XRay,

            [PropItem(typeof(bool))]
            Vertical,

            [PropItem(typeof(Calvetix.XB.Epma.Types.WavelengthUnit))]
            UnitX,

            [PropItem(typeof(Calvetix.XB.Epma.Types.IntensityType))]
            UnitY,

            [PropItem(typeof(bool))]
            Log,
        }

        public Calvetix.XB.Epma.Types.WaveformType WaveformType
        {
            get { return (Calvetix.XB.Epma.Types.WaveformType)this[Item.WaveformType]; }
            set { this[Item.WaveformType] = value; }
        }

        public bool XRay
        {
            // The getter unboxes to bool, so a null or non-bool value in this slot makes it throw
            // instead of returning false.
            get { return (bool)this[Item.XRay]; }
            set { this[Item.XRay] = value; }
        }

        public bool Vertical
        {
            get { return (bool)this[Item.Vertical]; }
            set { this[Item.Vertical] = value; }
        }

        public Calvetix.XB.Epma.Types.WavelengthUnit UnitX
        {
            get { return (Calvetix.XB.Epma.Types.WavelengthUnit)this[Item.UnitX]; }
            set { this[Item.UnitX] = value; }
        }
        
        public Calvetix.XB.Epma.Types.IntensityType UnitY
        {
            get { return (Calvetix.XB.Epma.Types.IntensityType)this[Item.UnitY]; }
            set { this[Item.UnitY] = value; }
        }

        public bool Log
        {
            get { return (bool)this[Item.Log]; }
            set { this[Item.Log] = value; }
        }
    }

}
