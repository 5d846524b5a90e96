/*
 * Holds one crystal entry for the qualitative-analysis display as two string values, crystalName
 * and PitchWL. Each value is stored in PropsBase under a key of the nested Item enum and read back
 * through a typed property.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;


namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// 定性分析結果表示用結晶プロパティ
    /// </summary>
    [PropsClass()]
    public class MultiCrystalProp : PropsBase
    {
        public MultiCrystalProp() : base(typeof(Item), "1.00") { }

        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(string))]
            crystalName,
            [PropItem(typeof(string))]
            PitchWL,
        }

        /// <summary>
        /// Reads and writes the value stored under Item.crystalName; the getter casts it to string,
        /// which matches the type given in its PropItem attribute.
        /// </summary>
        public string crystalName
        {
            get { return (string)this[Item.crystalName]; }
            set { this[Item.crystalName] = value; }
        }
        public string PitchWL
        {
            get { return (string)this[Item.PitchWL]; }
            set { this[Item.PitchWL] = value; }
        }
    }
}
