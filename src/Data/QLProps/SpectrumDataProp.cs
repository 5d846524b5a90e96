using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Base.Util;
using Calvetix.XB.Epma.Props.Data;
using System.Drawing;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// スペクトルデータクラス
    /// </summary>
    [PropsClass]
    public class SpectrumDataProp : PropsBase
   {

        #region//コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpectrumDataProp() :
			base(typeof(Item), "1.00")
		{
		}
		#endregion

		#region//プロパティ定義
		/// <summary>
		/// プロパティ項目
		/// </summary>
        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// True: Display, False: Not Display
            /// </summary>
            [PropItem(typeof(bool))]
            DisplayItem,

            /// <summary>
            /// Spectrum Data
            /// </summary>
            [PropItem(typeof(string))]
            CalculationData,

            /// <summary>
            /// 線色
            /// </summary>
            [PropItem(typeof(Color))]
            LineColor,

            /// <summary>
            /// Element + Spectrum comment
            /// </summary>
            [PropItem(typeof(string))]
            CalculationItem,

            /// <summary>
            /// Spectrometer Number
            /// </summary>
            [PropItem(typeof(string))]
            Crystal,

            /// <summary>
            /// 分光器チャネル
            /// </summary>
            [PropItem(typeof(int))]
            Channel,

            /// <summary>
            /// 分光器表示順
            /// </summary>
            [PropItem(typeof(int))]
            Seq,

            /// <summary>
            /// スペクトルファイル名称
            /// </summary>
            [PropItem(typeof(string))]
            FilePath,

            /// <summary>
            /// WorkListIndex
            /// </summary>
            [PropItem(typeof(int))]
            WorkListIndex
        }
		#endregion

		/// <summary>
        /// True: Display, False: Not Display
		/// </summary>

        public bool DisplayItem
        {
            // This is an unboxing cast. The slot must hold a bool, matching the PropItem type on
            // Item.DisplayItem.
            get { return (bool)base[Item.DisplayItem]; }
            set { base[Item.DisplayItem] = value; }
        }
       
        /// <summary>
        /// Spectrum Data
        /// </summary>
        public string CalculationData
        {
            // The spectrum data is held as a string, not as numeric samples.
            get { return (string)base[Item.CalculationData]; }
            set { base[Item.CalculationData] = value; }
        }
       
        /// <summary>
        /// 線色
        /// </summary>
        public Color LineColor
        {
            // Color is a struct, so the getter returns a copy. Changing the returned value leaves
            // the stored color unchanged until it is assigned back through the setter.
            get { return (Color)base[Item.LineColor]; }
            set { base[Item.LineColor] = value; }
        }
       
        /// <summary>
        /// Element + Spectrum comment
        /// </summary>
        public string CalculationItem
        {
            get { return (string)base[Item.CalculationItem]; }
            set { base[Item.CalculationItem] = value; }
        }

        /// <summary>
        /// Spectrometer Number
        /// </summary>
        public string Crystal
        {
            // The spectrometer number is kept as a string, unlike Channel and Seq, which are ints.
            get { return (string)base[Item.Crystal]; }
            set { base[Item.Crystal] = value; }
        }

        /// <summary>
        /// 分光器チャネル
        /// </summary>
        public int Channel
        {
            // The unboxing cast requires a stored int, as declared on Item.Channel. No range is
            // enforced here.
            get { return (int)base[Item.Channel]; }
            set { base[Item.Channel] = value; }
        }

        /// <summary>
        /// 分光器表示順
        /// </summary>
        public int Seq
        {
            // The display order is kept separate from Channel, so sorting for display should use
            // Seq, not the channel number.
            get { return (int)base[Item.Seq]; }
            set { base[Item.Seq] = value; }
        }

        /// <summary>
        /// スペクトルファイル名称
        /// </summary>
        public string FilePath
        {
            get { return (string)base[Item.FilePath]; }
            set { base[Item.FilePath] = value; }
        }

        /// <summary>
        /// WorkListIndex
        /// </summary>
        public int WorkListIndex
        {
            // The stored int is not checked against any list bounds here, so callers must validate
            // it before indexing.
            get { return (int)base[Item.WorkListIndex]; }
            set { base[Item.WorkListIndex] = value; }
        }
    }
}
