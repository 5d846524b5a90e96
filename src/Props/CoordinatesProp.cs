/*
 * Stores the left, top, width and height of a graph area as four int values in the PropsBase
 * indexer, one Item key each, and every property reads and writes its key.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Position and size of a graph area
    /// </summary>
    [PropsClass]
    public class CoordinatesProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CoordinatesProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            [PropItem(typeof(int))]
            X,
            [PropItem(typeof(int))]
            Y,
            /// <summary>
            /// Width and Height are plain ints with no check, so zero or negative sizes are stored
            /// as given.
            /// </summary>
            [PropItem(typeof(int))]
            Width,
            [PropItem(typeof(int))]
            Height,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Left
        /// </summary>
        public int X
        {
            // The getter unboxes the stored object to int, so it throws if the key holds null or
            // another numeric type. The same holds for Y, Width and Height.
            get { return (int)base[Item.X]; }
            set { base[Item.X] = value; }
        }

        /// <summary>
        /// Top
        /// </summary>
        public int Y
        {
            get { return (int)base[Item.Y]; }
            set { base[Item.Y] = value; }
        }

        /// <summary>
        /// Width
        /// </summary>
        public int Width
        {
            get { return (int)base[Item.Width]; }
            set { base[Item.Width] = value; }
        }

        /// <summary>
        /// Height
        /// </summary>
        public int Height
        {
            get { return (int)base[Item.Height]; }
            set { base[Item.Height] = value; }
        }
        #endregion
    }
}
