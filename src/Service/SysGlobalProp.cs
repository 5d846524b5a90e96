using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Global settings
    /// </summary>
    [PropsClass]
    public class SysGlobalProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SysGlobalProp()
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
            [PropItem(typeof(string))]
            GraphFontName,
            [PropItem(typeof(float))]
            GraphFontSize,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Font of the graphs
        /// </summary>
        public string GraphFontName
        {
            get { return (string)base[Item.GraphFontName]; }
            set { base[Item.GraphFontName] = value; }
        }

        /// <summary>
        /// Font size of the graphs
        /// </summary>
        public float GraphFontSize
        {
            get { return (float)base[Item.GraphFontSize]; }
            set { base[Item.GraphFontSize] = value; }
        }
        #endregion
    }
}
