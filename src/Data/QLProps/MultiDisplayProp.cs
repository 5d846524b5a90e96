/*
 * Stores a multi-display's layout values as typed properties over the PropsBase indexer, each
 * reading and writing the slot that its Item member keys. Most slots hold a single value of the
 * type their PropItem attribute declares. WavelengthRanges is declared with PropList instead and
 * is read as a PropsList of WavelengthRangeProp entries.
 */
using System;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class MultiDisplayProp : PropsBase
    {
        public MultiDisplayProp()
            : base(typeof(Item), "1.00")
        {
        }

        [PropsEnum]
        public enum Item : int
        {
            [PropItem(typeof(Calvetix.XB.Epma.Types.WaveDisplayType))]
            Type,

            [PropItem(typeof(bool))]
            ThreeD,

            [PropItem(typeof(bool))]
            CommonXAxis,

            [PropItem(typeof(int))]
            OverlapX,

            [PropItem(typeof(int))]
            OverlapY,

            [PropItem(typeof(int))]
            Vert,

            [PropItem(typeof(int))]
            Horz,

            /// <summary>
            /// PropList, unlike PropItem, names the entry type of a list rather than the slot's own
            /// type; the getter below casts to a PropsList of that type.
            /// </summary>
            [PropList(typeof(QLProps.WavelengthRangeProp))]
            WavelengthRanges,

            [PropItem(typeof(int))]
            ScrollPos,
        }

        public Calvetix.XB.Epma.Types.WaveDisplayType Type
        {
            get { return (Calvetix.XB.Epma.Types.WaveDisplayType)this[Item.Type]; }
            set { this[Item.Type] = value; }
        }

        public bool ThreeD
        {
            get { return (bool)this[Item.ThreeD]; }
            set { this[Item.ThreeD] = value; }
        }

        public bool CommonXAxis
        {
            get { return (bool)this[Item.CommonXAxis]; }
            set { this[Item.CommonXAxis] = value; }
        }

        public int OverlapX
        {
            // Unboxing to int throws if the slot holds null or a value of another numeric type.
            get { return (int)this[Item.OverlapX]; }
            set { this[Item.OverlapX] = value; }
        }

        public int OverlapY
        {
            get { return (int)this[Item.OverlapY]; }
            set { this[Item.OverlapY] = value; }
        }

        public int Vert
        {
            get { return (int)this[Item.Vert]; }
            set { this[Item.Vert] = value; }
        }

        public int Horz
        {
            get { return (int)this[Item.Horz]; }
            set { this[Item.Horz] = value; }
        }

        /// <summary>
        /// No setter is declared, so callers add, remove or edit entries through the returned list
        /// instead of replacing it.
        /// </summary>
        public PropsList<QLProps.WavelengthRangeProp> WavelengthRanges
        {
            get { return (PropsList<QLProps.WavelengthRangeProp>)this[Item.WavelengthRanges]; }
        }

        public int ScrollPos
        {
            get { return (int)this[Item.ScrollPos]; }
            set { this[Item.ScrollPos] = value; }
        }
    }
}
