using System;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Base of the measurement conditions: the items the QL and the spectrum (ST) conditions share
    /// </summary>
    public abstract class CondMeasureProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor of a condition whose Item enum holds the items of <see cref="Item"/> and its own
        /// </summary>
        protected CondMeasureProp(Type itemEnumType, string version)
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
            [PropItem(typeof(CondBeamProp))]
            Beam,
            [PropItem(typeof(bool))]
            BeamMonitor,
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
        /// Analysis lines
        /// </summary>
        public PropsList<XRayProp> XRays
        {
            get { return (PropsList<XRayProp>)base[Item.XRays]; }
        }
        #endregion
    }
}
