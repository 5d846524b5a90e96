using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Crystal scan condition of one spectrometer channel
    /// </summary>
    [PropsClass]
    public class CondQLCrystalProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondQLCrystalProp()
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
            [PropItem(typeof(int))]
            Channel,
            [PropItem(typeof(CrystalDir))]
            Dir,
            [PropItem(typeof(string))]
            Name,
            [PropItem(typeof(CrystalType))]
            Type,
            [PropItem(typeof(Wavelength))]
            StartWL,
            [PropItem(typeof(Wavelength))]
            EndWL,
            [PropItem(typeof(Wavelength))]
            PitchWL,
            [PropItem(typeof(int))]
            Integral,
            [PropItem(typeof(bool))]
            Identification,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Spectrometer channel (1-5)
        /// </summary>
        public int Channel
        {
            get { return (int)base[Item.Channel]; }
            set { base[Item.Channel] = value; }
        }

        /// <summary>
        /// Position of the crystal on the channel
        /// </summary>
        public CrystalDir Dir
        {
            get { return (CrystalDir)base[Item.Dir]; }
            set { base[Item.Dir] = value; }
        }

        /// <summary>
        /// Crystal name
        /// </summary>
        public string Name
        {
            get { return (string)base[Item.Name]; }
            set { base[Item.Name] = value; }
        }

        /// <summary>
        /// Crystal type
        /// </summary>
        public CrystalType Type
        {
            get { return (CrystalType)base[Item.Type]; }
            set { base[Item.Type] = value; }
        }

        /// <summary>
        /// Scan start wavelength
        /// </summary>
        public Wavelength StartWL
        {
            get { return (Wavelength)base[Item.StartWL]; }
            set { base[Item.StartWL] = value; }
        }

        /// <summary>
        /// Scan end wavelength
        /// </summary>
        public Wavelength EndWL
        {
            get { return (Wavelength)base[Item.EndWL]; }
            set { base[Item.EndWL] = value; }
        }

        /// <summary>
        /// Scan pitch
        /// </summary>
        public Wavelength PitchWL
        {
            get { return (Wavelength)base[Item.PitchWL]; }
            set { base[Item.PitchWL] = value; }
        }

        /// <summary>
        /// Dwell time per point [ms]
        /// </summary>
        public int Integral
        {
            get { return (int)base[Item.Integral]; }
            set { base[Item.Integral] = value; }
        }

        /// <summary>
        /// Identify the peaks of this crystal
        /// </summary>
        public bool Identification
        {
            get { return (bool)base[Item.Identification]; }
            set { base[Item.Identification] = value; }
        }
        #endregion
    }
}
