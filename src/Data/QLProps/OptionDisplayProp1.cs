/*
 * Gathers the values shown for one qualitative-analysis option display: sample and beam
 * conditions, per-class element lists, identification and quantitative text, and two nested lists.
 * Each value lives in PropsBase under a key of the nested Item enum. The PropItem or PropList
 * attribute on each key gives its type, and each property reads or writes that key and casts to
 * the same type. The crystals list holds MultiCrystalProp entries and QuantitizeResults holds
 * MultiResultProp entries, so one instance carries both sets of child rows.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;



namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// オプション QualitativeAnalysis　プロパティオブジェクト
    /// ・Mimasと結晶個数２個まで
    /// </summary>
    [PropsClass()]
    public class OptionDisplayProp1 : PropsBase
    {
        /// <summary>
        /// プロパティ―格納オブジェクト
        /// </summary>
        public OptionDisplayProp1() : base(typeof(Item), "1.00") { }
        
        /// <summary>
        /// プロパティー要素列挙型
        /// </summary>
        [PropsEnum()]
        public enum Item
        {
            /// <summary>
            /// Each key below pairs with the property of the same name further down. Adding a key
            /// means adding its attribute and a property that casts to the attribute's type.
            /// </summary>
            [PropItem(typeof(string))]
            Group,
            [PropItem(typeof(string))]
            SampleName,
            [PropItem(typeof(string))]
            Comment,
            [PropItem(typeof(string))]
            SubComment ,
            [PropItem(typeof(string))]
            Method,
            [PropItem(typeof(string))]
            AccVoltage,
            [PropItem(typeof(string))]
            BeamCurrent,
            [PropItem(typeof(string))]
            SampleCurrent,
            [PropItem(typeof(string))]
            BeamSize,
            [PropItem(typeof(string))]
            IntegralTime,
            /// <summary>
            /// Declared with PropList rather than PropItem, so this key holds a PropsList of
            /// MultiCrystalProp rows instead of a single value.
            /// </summary>
            [PropList(typeof(MultiCrystalProp))]
            crystals,
            [PropItem(typeof(string))]
            Class1Elements,
            [PropItem(typeof(string))]
            Class2Elements ,
            [PropItem(typeof(string))]
            Class3Elements ,
            [PropItem(typeof(string))]
            Identification,
            [PropItem(typeof(string))]
            QuantitizeLabel,
            [PropItem(typeof(string))]
            QuantitizeHeader,
            /// <summary>
            /// Also a PropList key. Its getter casts to PropsList&lt;MultiResultProp&gt;, so the
            /// element type here and in the property must stay the same.
            /// </summary>
            [PropList(typeof(MultiResultProp))]
            QuantitizeResults,
            [PropItem(typeof(string))]
            Conditions,
            /// <summary>
            /// The only non-string key in this class; its property casts the stored value to int
            /// rather than string.
            /// </summary>
            [PropItem(typeof(int))]
            LineCount,
        }

        /// <summary>
        /// Each string property from here on reads and writes its own Item key with no conversion
        /// beyond the cast. Any formatting of the values has to be done before they are assigned.
        /// </summary>
        public string Group
        {
            get { return (string)this[Item.Group]; }
            set { this[Item.Group] = value; }
        }
        public string SampleName
        {
            get { return (string)this[Item.SampleName]; }
            set { this[Item.SampleName] = value; }
        }
        public string Comment 
        {
            get { return (string)this[Item.Comment]; }
            set { this[Item.Comment] = value; }
        }
        public string SubComment 
        {
            get { return (string)this[Item.SubComment]; }
            set { this[Item.SubComment] = value; }
        }
        public string Method
        {
            get { return (string)this[Item.Method]; }
            set { this[Item.Method] = value; }
        }
        public string AccVoltage
        {
            get { return (string)this[Item.AccVoltage]; }
            set { this[Item.AccVoltage] = value; }
        }
        public string BeamCurrent
        {
            get { return (string)this[Item.BeamCurrent]; }
            set { this[Item.BeamCurrent] = value; }
        }
        public string SampleCurrent
        {
            get { return (string)this[Item.SampleCurrent]; }
            set { this[Item.SampleCurrent] = value; }
        }
        public string BeamSize
        {
            get { return (string)this[Item.BeamSize]; }
            set { this[Item.BeamSize] = value; }
        }
        public string IntegralTime
        {
            get { return (string)this[Item.IntegralTime]; }
            set { this[Item.IntegralTime] = value; }
        }
        /// <summary>
        /// Has no setter. Callers add or remove MultiCrystalProp rows on the list returned here
        /// instead of assigning a new list.
        /// </summary>
        public PropsList<MultiCrystalProp> crystals
        {
            get { return (PropsList<MultiCrystalProp>)this[Item.crystals]; }
        }
        /// <summary>
        /// Class1Elements, Class2Elements and Class3Elements are three separate string keys, and
        /// nothing here joins them or checks them against each other.
        /// </summary>
        public string Class1Elements
        {
            get { return (string)this[Item.Class1Elements]; }
            set { this[Item.Class1Elements] = value; }
        }
        public string Class2Elements 
        {
            get { return (string)this[Item.Class2Elements]; }
            set { this[Item.Class2Elements] = value; }
        }
        public string Class3Elements 
        {
            get { return (string)this[Item.Class3Elements]; }
            set { this[Item.Class3Elements] = value; }
        }
        public string Identification
        {
            get { return (string)this[Item.Identification]; }
            set { this[Item.Identification] = value; }
        }
        public string QuantitizeLabel
        {
            get { return (string)this[Item.QuantitizeLabel]; }
            set { this[Item.QuantitizeLabel] = value; }
        }
        public string QuantitizeHeader
        {
            get { return (string)this[Item.QuantitizeHeader]; }
            set { this[Item.QuantitizeHeader] = value; }
        }
        /// <summary>
        /// Read-only like crystals. Result rows are added to the returned list, and each
        /// MultiResultProp carries one QuantitizeResult string.
        /// </summary>
        public PropsList<MultiResultProp> QuantitizeResults
        {
            get { return (PropsList<MultiResultProp>)this[Item.QuantitizeResults]; }
        }
        public string Conditions
        {
            get { return (string)this[Item.Conditions]; }
            set { this[Item.Conditions] = value; }
        }
        /// <summary>
        /// Casts to int, so the value stored under Item.LineCount must be an int for this getter to
        /// succeed.
        /// </summary>
        public int LineCount
        {
            get { return (int)this[Item.LineCount]; }
            set { this[Item.LineCount] = value; }
        }
    }
}
