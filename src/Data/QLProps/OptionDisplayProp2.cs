/*
 * Holds the display values for the second qualitative-analysis option: Group, SampleName,
 * FileName, AccVoltage, BeamCurrent, SampleCurrent, BeamSize and a LineCount. It follows the same
 * scheme as OptionDisplayProp1: each value is stored in PropsBase under an Item key whose PropItem
 * attribute gives its type. Unlike OptionDisplayProp1, it has no nested lists.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;


namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// オプション QualitativeAnalysis2　プロパティオブジェクト
    /// </summary>
    [PropsClass()]
    public class OptionDisplayProp2 : PropsBase
    {
        /// <summary>
        /// Hands PropsBase the Item enum type together with the string "1.00", the same way every
        /// class in these files does.
        /// </summary>
        public OptionDisplayProp2() : base(typeof(Item), "1.00") { }
        /// <summary>
        /// プロパティ―格納オブジェクト
        /// </summary>
        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(string))]
            Group,
            [PropItem(typeof(string))]
            SampleName,
            [PropItem(typeof(string))]
            FileName,
            [PropItem(typeof(string))]
            AccVoltage,
            [PropItem(typeof(string))]
            BeamCurrent,
            [PropItem(typeof(string))]
            SampleCurrent ,
            [PropItem(typeof(string))]
            BeamSize,
            /// <summary>
            /// LineCount is the only int key here; every other key is a string.
            /// </summary>
            [PropItem(typeof(int))]
            LineCount,
        }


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
        public string FileName
        {
            get { return (string)this[Item.FileName]; }
            set { this[Item.FileName] = value; }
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
        /// <summary>
        /// The getter casts to int, which matches the PropItem type on Item.LineCount.
        /// </summary>
        public int LineCount
        {
            get { return (int)this[Item.LineCount]; }
            set { this[Item.LineCount] = value; }
        }

    }
}
