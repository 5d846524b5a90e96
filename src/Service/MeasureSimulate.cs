using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Writes a spectrum as a new ST (spectrum) data file, as if it had been measured:
    /// &lt;dir&gt;\Group\Sample\Subset\&lt;FileName&gt;_conf holds the sample and the condition,
    /// &lt;...&gt;_stx the wavelengths, the intensities and the <see cref="TypicalPeakList"/>
    /// </summary>
    public class MeasureSimulate
    {
        #region Nested type
        /// <summary>
        /// A peak of the ST file's peak list (the QL spectrum's peak settings)
        /// </summary>
        public class PeakListProp : Data.QLProps.PeakListProp
        {
        }
        #endregion

        #region Fields
        /// <summary>
        /// This list is shared by all callers. Every call writes its current content, and nothing
        /// here clears it.
        /// </summary>
        private static readonly List<PeakListProp> typicalPeakList = new List<PeakListProp>();
        #endregion

        #region Properties
        /// <summary>
        /// The peak list written with the next ST file
        /// </summary>
        public static List<PeakListProp> TypicalPeakList
        {
            get { return typicalPeakList; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the _conf and _stx files of a new ST data file
        /// </summary>
        /// <param name="sample">sample: folders, file name and time stamp option</param>
        /// <param name="st">measurement condition</param>
        /// <param name="wavelength">wavelengths [Å]</param>
        /// <param name="intensity">intensities</param>
        /// <param name="dirPath">root folder of the data files</param>
        /// <returns>the stream of the _stx file, to be closed by the caller</returns>
        public static FileStream CreateST(SampleProp sample, CondSTProp st, double[] wavelength, double[] intensity, string dirPath)
        {
            string folder = dirPath + "\\" + sample.GroupName + "\\" + sample.SampleName + "\\" + sample.SubsetName;
            string name = sample.FileName;
            if (sample.TimeStamp == DataFileNameTimeStamp.Yes)
            {
                // The time stamp is in the invariant culture and resolves to seconds, so two calls
                // with the same file name in the same second write to the same files.
                name += DateTime.Now.ToString("_yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
            // All missing folder levels are created, and folders that already exist are left as
            // they are.
            Directory.CreateDirectory(folder);

            // Each SaveXml result must be a single XML element, or the parse throws before
            // anything is written.
            XElement conf = new XElement("conf", XElement.Parse(sample.SaveXml()), XElement.Parse(st.SaveXml()));
            // The _conf file is written first and stays in place if writing the _stx file fails.
            File.WriteAllText(folder + "\\" + name + "_conf", conf.ToString(), Encoding.UTF8);

            // The intensity array must be at least as long as the wavelength array (extra
            // intensities are ignored). The round-trip format in the invariant culture reads back
            // to the same double, with a '.' as the decimal point.
            XElement stx = new XElement("stx",
                new XElement("Spectrum", wavelength.Select((wl, i) => new XElement("Point",
                    new XAttribute("WL", wl.ToString("R", CultureInfo.InvariantCulture)),
                    new XAttribute("Intensity", intensity[i].ToString("R", CultureInfo.InvariantCulture))))),
                new XElement("PeakList", typicalPeakList.Select(peak => XElement.Parse(peak.SaveXml()))));
            byte[] bytes = Encoding.UTF8.GetBytes(stx.ToString());
            // An existing _stx file is overwritten. Read access lets the caller read the data
            // back, after seeking, since the position is left at the end.
            FileStream stream = new FileStream(folder + "\\" + name + "_stx", FileMode.Create, FileAccess.ReadWrite);
            try
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
            catch
            {
                // The caller never receives the stream on failure, so it is closed here before
                // rethrowing. On success, closing it is up to the caller.
                stream.Dispose();
                throw;
            }
            return stream;
        }
        #endregion
    }
}
