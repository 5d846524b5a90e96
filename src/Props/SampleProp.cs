/*
 * Collects the sample settings of a new data file: group, sample and subset folder names, a
 * comment, the analyst, the file name and whether a time stamp is appended. Each value lives in
 * the PropsBase indexer under its Item key. Six of them are strings and one is a
 * DataFileNameTimeStamp. Every property casts the stored object on get and stores the value on
 * set.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Sample of a new data file
    /// </summary>
    [PropsClass]
    public class SampleProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SampleProp()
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
            [PropItem(typeof(string))]
            GroupName,
            [PropItem(typeof(string))]
            SampleName,
            [PropItem(typeof(string))]
            SubsetName,
            [PropItem(typeof(string))]
            SampleComment,
            [PropItem(typeof(string))]
            Analyzer,
            [PropItem(typeof(string))]
            FileName,
            [PropItem(typeof(DataFileNameTimeStamp))]
            TimeStamp,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Group folder
        /// </summary>
        public string GroupName
        {
            // A string cast passes a null stored value through as null rather than throwing, so
            // callers joining these names into a path must handle null.
            get { return (string)base[Item.GroupName]; }
            set { base[Item.GroupName] = value; }
        }

        /// <summary>
        /// Sample folder
        /// </summary>
        public string SampleName
        {
            get { return (string)base[Item.SampleName]; }
            set { base[Item.SampleName] = value; }
        }

        /// <summary>
        /// Subset folder
        /// </summary>
        public string SubsetName
        {
            get { return (string)base[Item.SubsetName]; }
            set { base[Item.SubsetName] = value; }
        }

        /// <summary>
        /// Comment
        /// </summary>
        public string SampleComment
        {
            get { return (string)base[Item.SampleComment]; }
            set { base[Item.SampleComment] = value; }
        }

        /// <summary>
        /// Name of the analyst
        /// </summary>
        public string Analyzer
        {
            get { return (string)base[Item.Analyzer]; }
            set { base[Item.Analyzer] = value; }
        }

        /// <summary>
        /// File name
        /// </summary>
        public string FileName
        {
            get { return (string)base[Item.FileName]; }
            set { base[Item.FileName] = value; }
        }

        /// <summary>
        /// Append a time stamp to the file name
        /// </summary>
        public DataFileNameTimeStamp TimeStamp
        {
            // The cast requires the stored object to be a DataFileNameTimeStamp; this is the only
            // item in the class that is not a string.
            get { return (DataFileNameTimeStamp)base[Item.TimeStamp]; }
            set { base[Item.TimeStamp] = value; }
        }
        #endregion
    }
}
