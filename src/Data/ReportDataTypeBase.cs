using System;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// A report entry that a data list can draw: its kind, its text kind and its filter
    /// </summary>
    [PropsClass]
    public class ReportDataTypeBase : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportDataTypeBase()
            : this(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// Constructor of a derived entry with its own items (those of <see cref="Item"/> among them)
        /// </summary>
        protected ReportDataTypeBase(Type itemEnumType, string version)
            : base(itemEnumType, version)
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
            [PropItem(typeof(ReportDataType))]
            Type,
            [PropItem(typeof(CommentType))]
            TextType,
            [PropItem(typeof(ReportDataTypeQL.FilterTypes))]
            Filter,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Kind of the entry
        /// </summary>
        public ReportDataType Type
        {
            get { return (ReportDataType)base[Item.Type]; }
            set { base[Item.Type] = value; }
        }

        /// <summary>
        /// Kind of the text of a text entry
        /// </summary>
        public CommentType TextType
        {
            get { return (CommentType)base[Item.TextType]; }
            set { base[Item.TextType] = value; }
        }

        /// <summary>
        /// Which data the entry shows
        /// </summary>
        public object Filter
        {
            get { return base[Item.Filter]; }
            set { base[Item.Filter] = value; }
        }
        #endregion
    }
}
