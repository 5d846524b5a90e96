/*
 * Gathers the settings of a multi-spectrum display into one PropsBase object. Its slots hold plain
 * values, a list of per-channel SpectrumDispProp entries, and nested setting objects such as
 * CommonSettingProp, GraphDisplayProp, MultiDisplayProp and OptionalInfoProp. Each property
 * reaches its slot through the base indexer keyed by an Item member and casts the stored object to
 * the declared type. Setters of the nested groups hand a whole object to the slot. The list slot
 * has no setter, so its contents change through the returned list.
 */
using System;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass]
    public class MultiDisplaySettingsProp : PropsBase
    {
        public MultiDisplaySettingsProp()
            : base(typeof(Item), "1.00")
        {
        }

        /// <summary>
        /// The nineteen members take implicit values 0 to 18 in declaration order. Here PropItem
        /// names the CommonSettingProp, GraphDisplayProp, MultiDisplayProp and OptionalInfoProp
        /// classes defined alongside, not only primitive types, so the settings nest as a tree.
        /// </summary>
        [PropsEnum]
        public enum Item : int
        {
            /// <summary>
            /// Type is declared as bool here, unlike MultiDisplayProp.Type, which holds a
            /// WaveDisplayType; the two are separate slots in separate objects.
            /// </summary>
            [PropItem(typeof(bool))]
            Type,

            [PropItem(typeof(bool))]
            Online,

            /// <summary>
            /// チャンネル設定.
            /// </summary>
            [PropList(typeof(QLProps.SpectrumDispProp))]
            SpectrumDisp,

            [PropItem(typeof(QLProps.CommonSettingProp))]
            CommonSetting,

            [PropItem(typeof(QLProps.GraphDisplayProp))]
            GraphDisplay,

            [PropItem(typeof(QLProps.MultiDisplayProp))]
            MultiDisplay,

            [PropItem(typeof(QLProps.OptionalInfoProp))]
            OptionalInfo,

            [PropItem(typeof(QLProps.OptionDisplayProp1))]
            OptionDisplay1,

            [PropItem(typeof(QLProps.OptionDisplayProp2))]
            OptionDisplay2,

            [PropItem(typeof(QLProps.OptionDisplayProp3))]
            OptionDisplay3,

            [PropItem(typeof(QLProps.OptionDisplayProp4))]
            OptionDisplay4,

            [PropItem(typeof(double))]
            MaxIntensity,

            [PropItem(typeof(int))]
            MaxIntLength,

            [PropItem(typeof(double))]
            MaxWavelength,

            [PropItem(typeof(double))]
            MinWavelength,

            [PropItem(typeof(int))]
            MaxNoteLength,

            [PropItem(typeof(int))]
            DefaultFontHeight,

            [PropItem(typeof(string))]
            FontName,

            [PropItem(typeof(Calvetix.XB.Epma.Props.CoordinatesProp))]
            CoordinateProp,
        }

        public bool Type
        {
            get { return (bool)this[Item.Type]; }
            set { this[Item.Type] = value; }
        }

        public bool Online
        {
            get { return (bool)this[Item.Online]; }
            set { this[Item.Online] = value; }
        }

        /// <summary>
        /// チャンネル設定.
        /// </summary>
        public PropsList<QLProps.SpectrumDispProp> SpectrumDisp
        {
            // The cast requires the slot to hold a PropsList of SpectrumDispProp; a list with
            // another entry type throws here.
            get { return (PropsList<QLProps.SpectrumDispProp>)this[Item.SpectrumDisp]; }
        }

        public QLProps.CommonSettingProp CommonSetting
        {
            // This is a reference cast, so a null slot comes back as null, and chaining into
            // CommonSetting's own properties would then throw NullReferenceException.
            get { return (QLProps.CommonSettingProp)this[Item.CommonSetting]; }
            set { this[Item.CommonSetting] = value; }
        }

        public QLProps.GraphDisplayProp GraphDisplay
        {
            get { return (QLProps.GraphDisplayProp)this[Item.GraphDisplay]; }
            set { this[Item.GraphDisplay] = value; }
        }

        public QLProps.MultiDisplayProp MultiDisplay
        {
            get { return (QLProps.MultiDisplayProp)this[Item.MultiDisplay]; }
            set { this[Item.MultiDisplay] = value; }
        }

        public QLProps.OptionalInfoProp OptionalInfo
        {
            get { return (QLProps.OptionalInfoProp)this[Item.OptionalInfo]; }
            set { this[Item.OptionalInfo] = value; }
        }

        public QLProps.OptionDisplayProp1 OptionDisplay1
        {
            get { return (QLProps.OptionDisplayProp1)this[Item.OptionDisplay1]; }
            set { this[Item.OptionDisplay1] = value; }
        }

        public QLProps.OptionDisplayProp2 OptionDisplay2
        {
            get { return (QLProps.OptionDisplayProp2)this[Item.OptionDisplay2]; }
            set { this[Item.OptionDisplay2] = value; }
        }

        public QLProps.OptionDisplayProp3 OptionDisplay3
        {
            get { return (QLProps.OptionDisplayProp3)this[Item.OptionDisplay3]; }
            set { this[Item.OptionDisplay3] = value; }
        }

        public QLProps.OptionDisplayProp4 OptionDisplay4
        {
            get { return (QLProps.OptionDisplayProp4)this[Item.OptionDisplay4]; }
            set { this[Item.OptionDisplay4] = value; }
        }

        public double MaxIntensity
        {
            // Double slots are unboxed exactly: an int or float stored here through the indexer
            // fails the cast.
            get { return (double)this[Item.MaxIntensity]; }
            set { this[Item.MaxIntensity] = value; }
        }

        public int MaxIntLength
        {
            get { return (int)this[Item.MaxIntLength]; }
            set { this[Item.MaxIntLength] = value; }
        }

        public double MaxWavelength
        {
            get { return (double)this[Item.MaxWavelength]; }
            set { this[Item.MaxWavelength] = value; }
        }

        public double MinWavelength
        {
            // Nothing in this class ties MinWavelength to MaxWavelength; the setter stores any
            // double, including one above the maximum.
            get { return (double)this[Item.MinWavelength]; }
            set { this[Item.MinWavelength] = value; }
        }

        public int MaxNoteLength
        {
            get { return (int)this[Item.MaxNoteLength]; }
            set { this[Item.MaxNoteLength] = value; }
        }

        public int DefaultFontHeight
        {
            get { return (int)this[Item.DefaultFontHeight]; }
            set { this[Item.DefaultFontHeight] = value; }
        }

        public string FontName
        {
            get { return (string)this[Item.FontName]; }
            set { this[Item.FontName] = value; }
        }

        public Calvetix.XB.Epma.Props.CoordinatesProp CoordinateProp
        {
            // CoordinatesProp comes from the Props namespace rather than QLProps, the only slot
            // type here from outside this folder's namespace.
            get { return (Calvetix.XB.Epma.Props.CoordinatesProp)this[Item.CoordinateProp]; }
            set { this[Item.CoordinateProp] = value; }
        }
    }
}
