/*
 * Groups the settings for QL data processing into one PropsBase container: spectrum display, QL
 * process, spectral calculation, and a list of standard intensities. The Item enum defines the
 * slots, with PropItem marking a single object of the given type and PropList a list of that type.
 * The constructor passes the enum type and the "1.00" string to the base. Each typed property
 * reads or writes its slot through the base indexer keyed by Item.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Base.Util;
using Calvetix.XB.Epma.Props.Data;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Data.QLProps
{
	/// <summary>
    /// QLデータ処理条件プロパティクラス
	/// </summary>
    [PropsClass]
    public class QLDataProcProp :PropsBase
	{
		#region//コンストラクタ
		/// <summary>
        /// コンストラクタ
		/// </summary>
        public QLDataProcProp()
            :base(typeof(Item),"1.00")
		{
		}
		#endregion

		#region//定義
        /// <summary>
        /// QLデータ処理条件プロパティ項目
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// スペクトルデータ表示クラス
            /// </summary>
            [PropItem(typeof(SpectrumDispProp))]
            Spectrum,

            /// <summary>
            /// QLプロセスクラス
            /// </summary>
            [PropItem(typeof(QLProcessProp))]
            QLProcess,

            /// <summary>
            /// スペクトル計算プロパティ クラス
            /// </summary>
            [PropItem(typeof(SpectralCalcProp))]
            SpectrumCalc,

            /// <summary>
            /// スタンダードの輝度リスト
            /// </summary>
            [PropList(typeof(StdIntensityProp))]
            StdIntensities,

        }
        #endregion

        #region//マッピングプロシージャ
        /// <summary>
        /// スペクトルデータ表示クラスプロパティ
        /// </summary>
        public SpectrumDispProp Spectrum
        {
			// A direct cast, so a null slot comes back as null, while an object of any other type
			// throws InvalidCastException.
			get { return (SpectrumDispProp)base[Item.Spectrum]; }
            set {	base[Item.Spectrum]=value; }
        }

        /// <summary>
        /// QLプロセスクラスプロパティ
        /// </summary>
        public QLProcessProp QLProcess
        {
			get { return (QLProcessProp)base[Item.QLProcess]; }
            set { base[Item.QLProcess]=value; }
        }


        /// <summary>
        /// スペクトル計算プロパティクラスプロパティ
        /// </summary>
        public SpectralCalcProp SpectrumCalc
        {
            get { return (SpectralCalcProp)base[Item.SpectrumCalc]; }
            set { base[Item.SpectrumCalc] = value; }
        }
        /// <summary>
        /// スタンダードの輝度リスト
        /// </summary>
        public PropsList<StdIntensityProp> StdIntensities
        {
            // Getter only, so the list itself cannot be replaced through this class; callers add
            // or remove entries on the returned list.
            get { return (PropsList<StdIntensityProp>)base[Item.StdIntensities]; }
        }
        #endregion

    }
}
