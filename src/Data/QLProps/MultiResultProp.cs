/*
 * Holds one row of the qualitative-analysis result display as a single string, QuantitizeResult,
 * stored in PropsBase under the key Item.QuantitizeResult.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;



namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// 定性分析結果表示用プロパティ
    /// </summary>
    [PropsClass()]
    public class MultiResultProp : PropsBase
    {
        public MultiResultProp() : base(typeof(Item), "1.00") { }

        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(string))]
            QuantitizeResult,
        }

        /// <summary>
        /// The getter casts the stored value to string, which matches the PropItem type declared
        /// for this key.
        /// </summary>
        public string QuantitizeResult
        {
            get { return (string)this[Item.QuantitizeResult]; }
            set { this[Item.QuantitizeResult] = value; }
        }
    }
}
