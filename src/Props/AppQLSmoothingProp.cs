using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Smoothing presets of one crystal: points (Grade), passes (NumberofTimes), polynomial degree and method per level
    /// </summary>
    [PropsClass]
    public class AppQLSmoothingProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLSmoothingProp()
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
            CrystalNameSmooth,
            [PropItem(typeof(int))]
            GradeRaw,
            [PropItem(typeof(int))]
            NumberofTimesRaw,
            [PropItem(typeof(int))]
            DegreeRaw,
            [PropItem(typeof(SmoothingMethod))]
            ModeRaw,
            [PropItem(typeof(int))]
            GradeLow,
            [PropItem(typeof(int))]
            NumberofTimesLow,
            [PropItem(typeof(int))]
            DegreeLow,
            [PropItem(typeof(SmoothingMethod))]
            ModeLow,
            [PropItem(typeof(int))]
            GradeMid,
            [PropItem(typeof(int))]
            NumberofTimesMid,
            [PropItem(typeof(int))]
            DegreeMid,
            [PropItem(typeof(SmoothingMethod))]
            ModeMid,
            [PropItem(typeof(int))]
            GradeHigh,
            [PropItem(typeof(int))]
            NumberofTimesHigh,
            [PropItem(typeof(int))]
            DegreeHigh,
            [PropItem(typeof(SmoothingMethod))]
            ModeHigh,
            [PropItem(typeof(int))]
            GradeMinAuto,
            [PropItem(typeof(int))]
            GradeMaxAuto,
            [PropItem(typeof(int))]
            NumberofTimesAuto,
            [PropItem(typeof(int))]
            DegreeAuto,
            [PropItem(typeof(SmoothingMethod))]
            ModeAuto,
            [PropItem(typeof(double))]
            CoeffSigmaAuto,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Crystal name
        /// </summary>
        public string CrystalNameSmooth
        {
            get { return (string)base[Item.CrystalNameSmooth]; }
            set { base[Item.CrystalNameSmooth] = value; }
        }





        /// <summary>
        /// Points, low level
        /// </summary>
        public int GradeLow
        {
            get { return (int)base[Item.GradeLow]; }
            set { base[Item.GradeLow] = value; }
        }

        /// <summary>
        /// Passes, low level
        /// </summary>
        public int NumberofTimesLow
        {
            get { return (int)base[Item.NumberofTimesLow]; }
            set { base[Item.NumberofTimesLow] = value; }
        }

        /// <summary>
        /// Degree, low level
        /// </summary>
        public int DegreeLow
        {
            get { return (int)base[Item.DegreeLow]; }
            set { base[Item.DegreeLow] = value; }
        }

        /// <summary>
        /// Method, low level
        /// </summary>
        public SmoothingMethod ModeLow
        {
            get { return (SmoothingMethod)base[Item.ModeLow]; }
            set { base[Item.ModeLow] = value; }
        }

        /// <summary>
        /// Points, middle level
        /// </summary>
        public int GradeMid
        {
            get { return (int)base[Item.GradeMid]; }
            set { base[Item.GradeMid] = value; }
        }

        /// <summary>
        /// Passes, middle level
        /// </summary>
        public int NumberofTimesMid
        {
            get { return (int)base[Item.NumberofTimesMid]; }
            set { base[Item.NumberofTimesMid] = value; }
        }

        /// <summary>
        /// Degree, middle level
        /// </summary>
        public int DegreeMid
        {
            get { return (int)base[Item.DegreeMid]; }
            set { base[Item.DegreeMid] = value; }
        }

        /// <summary>
        /// Method, middle level
        /// </summary>
        public SmoothingMethod ModeMid
        {
            get { return (SmoothingMethod)base[Item.ModeMid]; }
            set { base[Item.ModeMid] = value; }
        }

        /// <summary>
        /// Points, high level
        /// </summary>
        public int GradeHigh
        {
            get { return (int)base[Item.GradeHigh]; }
            set { base[Item.GradeHigh] = value; }
        }

        /// <summary>
        /// Passes, high level
        /// </summary>
        public int NumberofTimesHigh
        {
            get { return (int)base[Item.NumberofTimesHigh]; }
            set { base[Item.NumberofTimesHigh] = value; }
        }

        /// <summary>
        /// Degree, high level
        /// </summary>
        public int DegreeHigh
        {
            get { return (int)base[Item.DegreeHigh]; }
            set { base[Item.DegreeHigh] = value; }
        }

        /// <summary>
        /// Method, high level
        /// </summary>
        public SmoothingMethod ModeHigh
        {
            get { return (SmoothingMethod)base[Item.ModeHigh]; }
            set { base[Item.ModeHigh] = value; }
        }

        /// <summary>
        /// Smallest points of the automatic search
        /// </summary>
        public int GradeMinAuto
        {
            get { return (int)base[Item.GradeMinAuto]; }
            set { base[Item.GradeMinAuto] = value; }
        }

        /// <summary>
        /// Largest points of the automatic search
        /// </summary>
        public int GradeMaxAuto
        {
            get { return (int)base[Item.GradeMaxAuto]; }
            set { base[Item.GradeMaxAuto] = value; }
        }

        /// <summary>
        /// Passes, automatic level
        /// </summary>
        public int NumberofTimesAuto
        {
            get { return (int)base[Item.NumberofTimesAuto]; }
            set { base[Item.NumberofTimesAuto] = value; }
        }

        /// <summary>
        /// Degree, automatic level
        /// </summary>
        public int DegreeAuto
        {
            get { return (int)base[Item.DegreeAuto]; }
            set { base[Item.DegreeAuto] = value; }
        }

        /// <summary>
        /// Method, automatic level
        /// </summary>
        public SmoothingMethod ModeAuto
        {
            get { return (SmoothingMethod)base[Item.ModeAuto]; }
            set { base[Item.ModeAuto] = value; }
        }

        /// <summary>
        /// Coefficient of the square root of the peak intensity accepted by the automatic search
        /// </summary>
        public double CoeffSigmaAuto
        {
            get { return (double)base[Item.CoeffSigmaAuto]; }
            set { base[Item.CoeffSigmaAuto] = value; }
        }
        #endregion
    }
}
