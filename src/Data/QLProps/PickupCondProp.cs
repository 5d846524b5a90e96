/*
 * Stores the settings for picking up wavelength peaks: two doubles, a maximum pick-up count, a
 * bool flag and a PeakDisplayOrder value. Each is read and written through the PropsBase indexer
 * under a key from the nested Item enum. Apart from the casts there is no logic, so limits such as
 * a count of zero or less are not rejected here.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>波長ピックアップ条件プロパティ</summary>
    [PropsClass()]
    public class PickupCondProp : PropsBase
    {
        #region コンストラクタ
        public PickupCondProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>波形表示上限</summary>
        public double WLPosition
        {
            get { return (double)this[Item.WLPosition]; }
            set { this[Item.WLPosition] = value; }
        }

        /// <summary>波形表示単位</summary>
        public double Unit
        {
            get { return (double)this[Item.Unit]; }
            set { this[Item.Unit] = value; }
        }

        /// <summary>波形表示ピーク数</summary>
        public int MaxPickupCount
        {
            get { return (int)this[Item.MaxPickupCount]; }
            set { this[Item.MaxPickupCount] = value; }
        }

        /// <summary>バックグラウンド差し引あり</summary>
        public bool DisplayOrder
        {
            // The flag named DisplayOrder is a bool and is independent of the PeakDisplayOrder
            // entry below, so setting one does not change the other.
            get { return (bool)this[Item.DisplayOrder]; }
            set { this[Item.DisplayOrder] = value; }
        }

        /// <summary>ピーク表示順</summary>
        public PeakDisplayOrder PeakDisplayOrder
        {
            // The getter unboxes the stored object to PeakDisplayOrder, so the key must hold a
            // value of that type, as its PropItem attribute declares.
            get { return (PeakDisplayOrder)this[Item.PeakDisplayOrder]; }
            set { this[Item.PeakDisplayOrder] = value; }
        }
        #endregion

        #region アイテム定義
        /// <summary>
        /// Keys WLPosition = 0 through PeakDisplayOrder = 4. The last key shares its name with its
        /// type and its property, and Item.PeakDisplayOrder always means the key.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>波形表示上限</summary>
            [PropItem(typeof(double))]
            WLPosition,

            /// <summary>波形表示単位</summary>
            [PropItem(typeof(double))]
            Unit,

            /// <summary>波形表示ピーク数</summary>
            [PropItem(typeof(int))]
            MaxPickupCount,

            /// <summary>バックグラウンド差し引あり</summary>
            [PropItem(typeof(bool))]
            DisplayOrder,

            /// <summary>ピーク表示順</summary>
            [PropItem(typeof(PeakDisplayOrder))]
            PeakDisplayOrder
        }
        #endregion
    }
}
