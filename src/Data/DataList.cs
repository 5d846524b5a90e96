using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// The data items of one or more data files of one analyzer, shown together: the list settings,
    /// the measurement events per file, the drawing, the thumbnail and the report entries
    /// </summary>
    [Serializable]
    public abstract class DataList : IEnumerable<IData>, ISerializable
    {
        #region Fields
        /// <summary>
        /// The data items of all files, in the order the files were added
        /// </summary>
        protected IList<IData> dataList = new List<IData>();

        private readonly List<DataFile> dataFileList = new List<DataFile>();
        private readonly AnalyzerType analyzerType;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected DataList(AnalyzerType type)
        {
            analyzerType = type;
        }

        /// <summary>
        /// Constructor of the binary serialization
        /// </summary>
        protected DataList(SerializationInfo info, StreamingContext context)
        {
            analyzerType = (AnalyzerType)info.GetValue("analyzerType", typeof(AnalyzerType));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Settings of the list
        /// </summary>
        public PropsBase DataListProp { get; protected set; }

        /// <summary>
        /// The data files of the list
        /// </summary>
        public IList<DataFile> DataFileList
        {
            get { return dataFileList; }
        }

        /// <summary>
        /// Number of data items
        /// </summary>
        public int Count
        {
            get { return dataList.Count; }
        }

        /// <summary>
        /// Data item at the index
        /// </summary>
        public IData this[int index]
        {
            get { return dataList[index]; }
        }

        /// <summary>
        /// True when the list settings changed since they were loaded
        /// </summary>
        public virtual bool ListPropsDirty
        {
            get { return DataListProp != null && DataListProp.Dirty; }
        }
        #endregion

        #region Data files
        /// <summary>
        /// Adds a data file and its data items to the list; the file shows the list settings
        /// </summary>
        public void Add(DataFile dataFile)
        {
            dataFileList.Add(dataFile);
            foreach (IData data in dataFile.DataList)
            {
                dataList.Add(data);
            }
            dataFile.DataListProp = DataListProp;
        }

        /// <summary>
        /// Reads the list settings of a data file from its folder
        /// </summary>
        public virtual void LoadListProps(DataFile datafile, string path)
        {
        }

        /// <summary>
        /// Writes the list settings of a data file into its folder, creating it
        /// </summary>
        public virtual void SaveListProps(DataFile datafile, string path)
        {
            Directory.CreateDirectory(path);
        }
        #endregion

        #region Measurement events
        /// <summary>
        /// The measurement of a data file begins
        /// </summary>
        public virtual void OnMeasureBegin(DataFile dataFile)
        {
        }

        /// <summary>
        /// The measurement of a data file ended
        /// </summary>
        public virtual void OnMeasureEnd(DataFile dataFile)
        {
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the list
        /// </summary>
        public virtual void Draw(Graphics graphics, int width, int height, PropsBase props)
        {
        }

        /// <summary>
        /// A picture of the list
        /// </summary>
        public virtual MemoryStream MakeImage(int width, int height, PropsBase props)
        {
            return null;
        }

        /// <summary>
        /// A picture of a spectrum calculation
        /// </summary>
        public virtual MemoryStream MakeCalcImage(int width, int height, PropsBase props)
        {
            return null;
        }

        /// <summary>
        /// A thumbnail picture of the list
        /// </summary>
        public MemoryStream MakeThumbnail(int width, int height)
        {
            using (EnhancedMetafile thumbnail = new EnhancedMetafile(width, height))
            {
                DrawThumbnail(thumbnail.Graphics, width, height);
                return thumbnail.MemoryStream;
            }
        }

        /// <summary>
        /// Draws the thumbnail
        /// </summary>
        protected virtual void DrawThumbnail(Graphics g, int width, int height)
        {
        }
        #endregion

        #region Report entries
        /// <summary>
        /// True when the list can draw the report entry
        /// </summary>
        public virtual bool MatchesType(ReportDataTypeBase type)
        {
            return false;
        }

        /// <summary>
        /// The report entries the list offers, made from a base entry
        /// </summary>
        public virtual IList<ReportDataTypeBase> GetAvailableTypes(ReportDataTypeBase baseType)
        {
            return new List<ReportDataTypeBase>();
        }

        /// <summary>
        /// A picture of a report entry (null when the list cannot draw it)
        /// </summary>
        public virtual MemoryStream MakeImage(ReportDataTypeBase type, int width, int height)
        {
            return null;
        }

        /// <summary>
        /// The crystal names of the list's spectra
        /// </summary>
        public virtual IList<string> GetCrystalName()
        {
            return new List<string>();
        }

        /// <summary>
        /// The data item a report entry shows
        /// </summary>
        protected virtual IData FindMatch(ReportDataTypeBase type)
        {
            return null;
        }
        #endregion

        #region Enumeration and serialization
        /// <summary>
        /// Enumerates the data items
        /// </summary>
        public IEnumerator<IData> GetEnumerator()
        {
            return dataList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return dataList.GetEnumerator();
        }

        /// <summary>
        /// Writes the list for the binary serialization
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("analyzerType", analyzerType);
        }
        #endregion
    }
}
