/*
 * Holds three bool flags and two int values as typed properties. Each property reads and writes
 * the PropsBase indexer under its Item key and casts the stored object to the type its PropItem
 * attribute names.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class OptionalInfoProp : PropsBase
    {
        public OptionalInfoProp()
            : base(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// The members take 0 to 4 in declaration order; the bool and int getters unbox, so each
        /// slot must hold a value of exactly its declared type.
        /// </summary>
        [PropsEnum]
        public enum Item : int
        {
            [PropItem(typeof(bool))]
            Cond,

            [PropItem(typeof(bool))]
            Identification,

            [PropItem(typeof(bool))]
            QuantitizeResult,

            [PropItem(typeof(int))]
            ClassCount,

            [PropItem(typeof(int))]
            MaxLength,
        }

        public bool Cond
        {
            get { return (bool)this[Item.Cond]; }
            set { this[Item.Cond] = value; }
        }

        public bool Identification
        {
            get { return (bool)this[Item.Identification]; }
            set { this[Item.Identification] = value; }
        }

        public bool QuantitizeResult
        {
            get { return (bool)this[Item.QuantitizeResult]; }
            set { this[Item.QuantitizeResult] = value; }
        }

        public int ClassCount
        {
            get { return (int)this[Item.ClassCount]; }
            set { this[Item.ClassCount] = value; }
        }

        public int MaxLength
        {
            get { return (int)this[Item.MaxLength]; }
            set { this[Item.MaxLength] = value; }
        }
    }

}
