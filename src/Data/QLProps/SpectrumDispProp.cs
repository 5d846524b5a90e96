/*
 * Holds the settings of one spectrum entry: its channel and crystal, data and file names, a note,
 * line and peak-label styling, intensity scaling, a wavelength range with a step, and ordering
 * indices. Each property keys the PropsBase indexer with its Item member and casts the stored
 * object to the type named in that member's PropItem attribute. MultiDisplaySettingsProp keeps a
 * list of these objects under its SpectrumDisp slot, so one instance stands for one entry of that
 * list.
 */
using System.Drawing;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class SpectrumDispProp : PropsBase
    {
        public SpectrumDispProp()
            : base(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// None of the members has an explicit value, so they take int values 0 to 21 in
        /// declaration order.
        /// </summary>
        [PropsEnum]
        public enum Item : int
        {
            [PropItem(typeof(bool))]
            Multi,

            [PropItem(typeof(int))]
            Channel,

            [PropItem(typeof(string))]
            CrystalName,

            [PropItem(typeof(Calvetix.XB.Epma.Types.CrystalType))]
            CrystalType,

            [PropItem(typeof(string))]
            DataName,

            [PropItem(typeof(string))]
            SpectrumFileName,

            [PropItem(typeof(string))]
            Note,

            [PropItem(typeof(int))]
            NoteLength,

            [PropItem(typeof(Color))]
            SpectrumLineColor,

            [PropItem(typeof(Calvetix.XB.Epma.Types.LineStyle))]
            SpectrumLineStyle,

            [PropItem(typeof(Color))]
            PeakLabelColor,

            [PropItem(typeof(int))]
            PeakLabelFontSize,

            [PropItem(typeof(bool))]
            IntensityAuto,

            [PropItem(typeof(double))]
            IntensityBG,

            [PropItem(typeof(double))]
            IntensityFS,

            /// <summary>
            /// Unlike StepValue, which is a double, the range ends hold the Wavelength type from
            /// Types, so a plain number stored in these slots fails the cast.
            /// </summary>
            [PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            WavelengthStart,

            [PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            WavelengthEnd,

            [PropItem(typeof(double))]
            StepValue,

            [PropItem(typeof(int))]
            Sequence,

            [PropItem(typeof(int))]
            dataIndex,

            [PropItem(typeof(int))]
            IntensityLength,

            [PropItem(typeof(bool))]
            InitializedPeakLabelColor,
        }

        public bool Multi
        {
            get { return (bool)this[Item.Multi]; }
            set { this[Item.Multi] = value; }
        }

        public int Channel
        {
            get { return (int)this[Item.Channel]; }
            set { this[Item.Channel] = value; }
        }

        public string CrystalName
        {
            // String slots use a reference cast, so CrystalName, DataName, SpectrumFileName and
            // Note return null when their slot holds null.
            get { return (string)this[Item.CrystalName]; }
            set { this[Item.CrystalName] = value; }
        }

        public Calvetix.XB.Epma.Types.CrystalType CrystalType
        {
            get { return (Calvetix.XB.Epma.Types.CrystalType)this[Item.CrystalType]; }
            set { this[Item.CrystalType] = value; }
        }

        public string DataName
        {
            get { return (string)this[Item.DataName]; }
            set { this[Item.DataName] = value; }
        }

        public string SpectrumFileName
        {
            get { return (string)this[Item.SpectrumFileName]; }
            set { this[Item.SpectrumFileName] = value; }
        }

        public string Note
        {
            get { return (string)this[Item.Note]; }
            set { this[Item.Note] = value; }
        }

        /// <summary>
        /// NoteLength is its own int slot; setting Note does not update it, because each setter
        /// only stores its own value.
        /// </summary>
        public int NoteLength
        {
            get { return (int)this[Item.NoteLength]; }
            set { this[Item.NoteLength] = value; }
        }

        public Color SpectrumLineColor
        {
            get { return (Color)this[Item.SpectrumLineColor]; }
            set { this[Item.SpectrumLineColor] = value; }
        }

        public Calvetix.XB.Epma.Types.LineStyle SpectrumLineStyle
        {
            get { return (Calvetix.XB.Epma.Types.LineStyle)this[Item.SpectrumLineStyle]; }
            set { this[Item.SpectrumLineStyle] = value; }
        }

        public Color PeakLabelColor
        {
            // This getter unboxes a Color struct, so an empty slot throws instead of yielding
            // Color.Empty.
            get { return (Color)this[Item.PeakLabelColor]; }
            set { this[Item.PeakLabelColor] = value; }
        }

        /// <summary>
        /// Unlike GraphDisplayProp.GraphFontSize, which is a float, this size is stored and read as
        /// an int, so a value cannot move between the two slots through the indexer without
        /// conversion.
        /// </summary>
        public int PeakLabelFontSize
        {
            get { return (int)this[Item.PeakLabelFontSize]; }
            set { this[Item.PeakLabelFontSize] = value; }
        }

        public bool IntensityAuto
        {
            // Only the flag is stored; nothing in this class recomputes IntensityBG or IntensityFS
            // when the flag changes.
            get { return (bool)this[Item.IntensityAuto]; }
            set { this[Item.IntensityAuto] = value; }
        }

        public double IntensityBG
        {
            get { return (double)this[Item.IntensityBG]; }
            set { this[Item.IntensityBG] = value; }
        }

        public double IntensityFS
        {
            get { return (double)this[Item.IntensityFS]; }
            set { this[Item.IntensityFS] = value; }
        }

        public Calvetix.XB.Epma.Types.Wavelength WavelengthStart
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.WavelengthStart]; }
            set { this[Item.WavelengthStart] = value; }
        }

        public Calvetix.XB.Epma.Types.Wavelength WavelengthEnd
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.WavelengthEnd]; }
            set { this[Item.WavelengthEnd] = value; }
        }

        public double StepValue
        {
            // StepValue is a double slot read by exact unboxing, so an int or a Wavelength stored
            // here through the indexer would fail the cast.
            get { return (double)this[Item.StepValue]; }
            set { this[Item.StepValue] = value; }
        }

        public int Sequence
        {
            get { return (int)this[Item.Sequence]; }
            set { this[Item.Sequence] = value; }
        }

        public int dataIndex
        {
            get { return (int)this[Item.dataIndex]; }
            set { this[Item.dataIndex] = value; }
        }

        public int IntensityLength
        {
            get { return (int)this[Item.IntensityLength]; }
            set { this[Item.IntensityLength] = value; }
        }

        public bool InitializedPeakLabelColor
        {
            // This flag sits beside PeakLabelColor, but the setters do not link them; writing
            // PeakLabelColor leaves this value unchanged.
            get { return (bool)this[Item.InitializedPeakLabelColor]; }
            set { this[Item.InitializedPeakLabelColor] = value; }
        }
    }
}
