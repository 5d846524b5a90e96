using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// QL measurement condition
    /// </summary>
    [PropsClass]
    public class CondQLProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondQLProp()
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
            [PropItem(typeof(CondBeamProp))]
            Beam,
            [PropItem(typeof(bool))]
            BeamMonitor,
            [PropList(typeof(CondQLCrystalProp))]
            Crystals,
            [PropList(typeof(CondMeasureSeqProp))]
            Sequences,
            [PropList(typeof(CondPositionProp))]
            Positions,
            [PropItem(typeof(bool))]
            AutoSequence,
            [PropItem(typeof(string))]
            FileProperty,
            [PropItem(typeof(bool))]
            GetPositionImage,
            [PropItem(typeof(bool))]
            ManualPosition,
            [PropItem(typeof(string))]
            PositionCondition,
            [PropItem(typeof(bool))]
            StopAtPositions,
            [PropItem(typeof(CondQuantitizeProp))]
            Quantitize,
            [PropList(typeof(XRayProp))]
            XRays,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Electron beam
        /// </summary>
        public CondBeamProp Beam
        {
            get { return (CondBeamProp)base[Item.Beam]; }
            set { base[Item.Beam] = value; }
        }

        /// <summary>
        /// Correct the beam current drift
        /// </summary>
        public bool BeamMonitor
        {
            get { return (bool)base[Item.BeamMonitor]; }
            set { base[Item.BeamMonitor] = value; }
        }

        /// <summary>
        /// Crystal scans
        /// </summary>
        public PropsList<CondQLCrystalProp> Crystals
        {
            get { return (PropsList<CondQLCrystalProp>)base[Item.Crystals]; }
        }

        /// <summary>
        /// Channel crystals of each sequence
        /// </summary>
        public PropsList<CondMeasureSeqProp> Sequences
        {
            get { return (PropsList<CondMeasureSeqProp>)base[Item.Sequences]; }
        }

        /// <summary>
        /// Stage positions
        /// </summary>
        public PropsList<CondPositionProp> Positions
        {
            get { return (PropsList<CondPositionProp>)base[Item.Positions]; }
        }

        /// <summary>
        /// Run the sequences automatically
        /// </summary>
        public bool AutoSequence
        {
            get { return (bool)base[Item.AutoSequence]; }
            set { base[Item.AutoSequence] = value; }
        }

        /// <summary>
        /// File property
        /// </summary>
        public string FileProperty
        {
            get { return (string)base[Item.FileProperty]; }
            set { base[Item.FileProperty] = value; }
        }

        /// <summary>
        /// Take an image at each position
        /// </summary>
        public bool GetPositionImage
        {
            get { return (bool)base[Item.GetPositionImage]; }
            set { base[Item.GetPositionImage] = value; }
        }

        /// <summary>
        /// Positions set by hand
        /// </summary>
        public bool ManualPosition
        {
            get { return (bool)base[Item.ManualPosition]; }
            set { base[Item.ManualPosition] = value; }
        }

        /// <summary>
        /// Position condition
        /// </summary>
        public string PositionCondition
        {
            get { return (string)base[Item.PositionCondition]; }
            set { base[Item.PositionCondition] = value; }
        }

        /// <summary>
        /// Stop at each position
        /// </summary>
        public bool StopAtPositions
        {
            get { return (bool)base[Item.StopAtPositions]; }
            set { base[Item.StopAtPositions] = value; }
        }

        /// <summary>
        /// Quantitation condition
        /// </summary>
        public CondQuantitizeProp Quantitize
        {
            get { return (CondQuantitizeProp)base[Item.Quantitize]; }
            set { base[Item.Quantitize] = value; }
        }

        /// <summary>
        /// Analysis lines
        /// </summary>
        public PropsList<XRayProp> XRays
        {
            get { return (PropsList<XRayProp>)base[Item.XRays]; }
        }
        #endregion
    }
}
