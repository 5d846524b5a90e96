using System;
using System.Drawing;
using System.IO;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Service;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Base of the data items: its place in the data file, its folder, its settings and the
    /// measurement events the measurement controller sends
    /// </summary>
    public abstract class Data : IData, IDisposable
    {
        #region Properties
        /// <summary>
        /// The data file the item belongs to
        /// </summary>
        public DataFile DataFile { get; internal set; }

        /// <summary>
        /// Measurement sequence (1-based)
        /// </summary>
        public int Sequence { get; internal set; }

        /// <summary>
        /// Spectrometer channel (1 to 5)
        /// </summary>
        public int Channel { get; internal set; }

        /// <summary>
        /// Folder of the item's files, set by Load and SaveAs
        /// </summary>
        public string DataFolderPath { get; private set; }

        /// <summary>
        /// Processing and display settings of the item
        /// </summary>
        public PropsBase DataProp { get; protected set; }

        /// <summary>
        /// True when the settings changed since they were loaded or saved
        /// </summary>
        public virtual bool Dirty
        {
            get { return DataProp != null && DataProp.Dirty; }
        }

        /// <summary>
        /// True when the item holds a finished measurement
        /// </summary>
        public virtual bool IsMeasureComplete
        {
            get { return false; }
        }
        #endregion

        #region File access
        /// <summary>
        /// Loads the item from its folder
        /// </summary>
        public virtual void Load(string path)
        {
            DataFolderPath = path;
        }

        /// <summary>
        /// Saves the item into the folder, creating it
        /// </summary>
        public virtual void SaveAs(string path)
        {
            DataFolderPath = path;
            Directory.CreateDirectory(path);
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the item
        /// </summary>
        public virtual void Draw(Graphics graphics, int width, int height, PropsBase drawProps)
        {
        }

        /// <summary>
        /// A picture of the item
        /// </summary>
        public virtual MemoryStream MakeImage(int width, int height, PropsBase props)
        {
            return null;
        }

        /// <summary>
        /// A picture of the item with the given processing settings
        /// </summary>
        public virtual MemoryStream MakeSpecificImage(int width, int height, PropsBase param, PropsBase processProps)
        {
            return null;
        }
        #endregion

        #region Measurement events
        /// <summary>
        /// The controller prepares the measurement: sizes of the data (points, integrals, ...)
        /// </summary>
        public virtual void OnMeasurePrepareData(params int[] size)
        {
        }

        /// <summary>
        /// The measurement begins
        /// </summary>
        public virtual void OnMeasureBegin()
        {
        }

        /// <summary>
        /// The measurement of a stage position begins
        /// </summary>
        public virtual void OnMeasurePositionBegin(int position)
        {
        }

        /// <summary>
        /// An integral (one scan) begins
        /// </summary>
        public virtual void OnMeasureIntegralBegin(int integralCnt)
        {
        }

        /// <summary>
        /// Data from the spectrometer
        /// </summary>
        public virtual void OnMeasure(DComEvent eventType, object data)
        {
        }

        /// <summary>
        /// Beam current sampled at the start and the end of the scan
        /// </summary>
        public virtual void OnMeasureCurrent(DComSamplingCurrent current)
        {
        }

        /// <summary>
        /// An integral ends
        /// </summary>
        public virtual void OnMeasureIntegralEnd(int integralCount)
        {
        }

        /// <summary>
        /// The measurement of a stage position ends
        /// </summary>
        public virtual void OnMeasurePositionEnd(int position)
        {
        }

        /// <summary>
        /// The measurement ends
        /// </summary>
        public virtual void OnMeasureEnd()
        {
        }
        #endregion

        /// <summary>
        /// Releases the item
        /// </summary>
        public void Dispose()
        {
        }
    }
}
