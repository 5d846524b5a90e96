using Calvetix.XB.Epma.Base;
using System.Drawing;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Colours of the KLM markers
    /// </summary>
    [PropsClass]
    public class AppQLColorSettingsProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLColorSettingsProp()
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
            [PropItem(typeof(Color))]
            Color1,
            [PropItem(typeof(Color))]
            Color2,
            [PropItem(typeof(Color))]
            Color3,
            [PropItem(typeof(Color))]
            Color4,
            [PropItem(typeof(Color))]
            Color5,
            [PropItem(typeof(Color))]
            Color6,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Ka marker colour
        /// </summary>
        public Color Color1
        {
            get { return (Color)base[Item.Color1]; }
            set { base[Item.Color1] = value; }
        }

        /// <summary>
        /// La marker colour
        /// </summary>
        public Color Color2
        {
            get { return (Color)base[Item.Color2]; }
            set { base[Item.Color2] = value; }
        }

        /// <summary>
        /// Ma marker colour
        /// </summary>
        public Color Color3
        {
            get { return (Color)base[Item.Color3]; }
            set { base[Item.Color3] = value; }
        }

        /// <summary>
        /// Kb marker colour
        /// </summary>
        public Color Color4
        {
            get { return (Color)base[Item.Color4]; }
            set { base[Item.Color4] = value; }
        }

        /// <summary>
        /// Lb marker colour
        /// </summary>
        public Color Color5
        {
            get { return (Color)base[Item.Color5]; }
            set { base[Item.Color5] = value; }
        }

        /// <summary>
        /// Mb marker colour
        /// </summary>
        public Color Color6
        {
            get { return (Color)base[Item.Color6]; }
            set { base[Item.Color6] = value; }
        }
        #endregion
    }
}
