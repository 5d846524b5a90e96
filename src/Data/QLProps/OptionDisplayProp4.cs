/*
 * Holds the display values for the fourth qualitative-analysis option, with just four keys:
 * SampleName, FileName, AccBeamSize and LineCount. Unlike the other option display classes it has
 * no Group key.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// オプション QualitativeAnalysis4　プロパティオブジェクト
    /// ・AES分析
    /// </summary>
    [PropsClass()]
    public class OptionDisplayProp4 : PropsBase
    {
        public OptionDisplayProp4() : base(typeof(Item), "1.00") { }

        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(string))]
            SampleName,
            [PropItem(typeof(string))]
            FileName,
            /// <summary>
            /// AccBeamSize is a single string key; this class has no separate AccVoltage or
            /// BeamSize keys.
            /// </summary>
            [PropItem(typeof(string))]
            AccBeamSize,
            [PropItem(typeof(int))]
            LineCount,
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
        public string AccBeamSize
        {
            get { return (string)this[Item.AccBeamSize]; }
            set { this[Item.AccBeamSize] = value; }
        }
        /// <summary>
        /// The getter casts to int, as declared by the PropItem attribute on Item.LineCount.
        /// </summary>
        public int LineCount
        {
            get { return (int)this[Item.LineCount]; }
            set { this[Item.LineCount] = value; }
        }
    }
}
