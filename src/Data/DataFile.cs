using System.Collections.Generic;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// A measurement data file: a folder ...\Group\Sample\Subset\File with its measurement condition
    /// and the data items measured under it
    /// </summary>
    public class DataFile
    {
        #region Fields
        private readonly List<IData> dataList = new List<IData>();
        private readonly DataFileProp props = new DataFileProp();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">folder of the data file</param>
        /// <param name="condition">measurement condition (a CondQLProp for QL data)</param>
        public DataFile(string filePath, PropsBase condition)
        {
            FilePath = filePath;
            Condition = condition;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Folder of the data file
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Measurement condition
        /// </summary>
        public PropsBase Condition { get; private set; }

        /// <summary>
        /// Settings of the data file
        /// </summary>
        public DataFileProp Props
        {
            get { return props; }
        }

        /// <summary>
        /// The data items of the file
        /// </summary>
        public IList<IData> DataList
        {
            get { return dataList; }
        }

        /// <summary>
        /// Settings of the data list that shows the file
        /// </summary>
        public PropsBase DataListProp { get; internal set; }
        #endregion

        #region Methods
        /// <summary>
        /// Attaches a data item to the file
        /// </summary>
        /// <param name="data">the data item</param>
        /// <param name="sequence">measurement sequence (1-based) of the condition</param>
        /// <param name="channel">spectrometer channel (1 to 5)</param>
        public void Add(Data data, int sequence, int channel)
        {
            data.DataFile = this;
            data.Sequence = sequence;
            data.Channel = channel;
            dataList.Add(data);
        }
        #endregion
    }
}
