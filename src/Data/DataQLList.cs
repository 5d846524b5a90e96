/*
 * Holds the spectra of a QL data file and draws them together: one multi-spectrum graph in overlay
 * (2D or 3D), tiled, or multi-element layout, with optional condition, identification and
 * quantitation text. It also saves and restores list-level settings through draw.config and XML
 * serialization, and fills those settings when a measurement starts and ends. Its spectrum
 * arithmetic combines up to five spectra; the result can be drawn, written back into a spectrum or
 * saved as a new file. Every drawing entry point overwrites the shared drawProps and recreates
 * defaultFont before DrawGraph reads them. The calc* fields carry one calculation's result from
 * SpectralCalculation to the calculation Draw, then to ApplyChanges or SaveSpectrumCalculation, so
 * those calls must come in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Manager;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.MathLib;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Multi-spectrum list for the QL analyzer type. Both constructors set DataListProp to a
    /// QLDataListProp, and the many casts to QLDataListProp in this class rely on that.
    /// </summary>
    [Serializable]
    public class DataQLList : DataList
    {
        private const double WIDTHPERSENT = 0.060314;
        private const double HEIGHTPERSENT = 0.084;
        private const int GRAPHBOUNDARYLOCX = 50;				// Graphレイアウトに関わる領域の大きさ
        private const int GRAPHBOUNDARYLOCY = 25;
        private const string DEFAULTFONT = " ";
        private const int DEFAULTFONTSIZE = 9;
        /// <summary>
        /// Each drawing entry point disposes the previous instance and creates a new one from
        /// drawProps or the global graph font. DrawGraph and its helpers then read it for line
        /// heights, LINEGAP and label placement.
        /// </summary>
        private Font defaultFont;								// 描画者フォント
        private const int DISPLAYAREA = 100;
        private const int GRAPHMINWIDTH = 150;
        private const int OPTIONQLWIDTH = 300;
        private IData _selectedIData;
        /// <summary>
        /// True only while the report Draw is running DrawGraph. While it is set, DrawGraph drops a
        /// quantitation or identification block that would leave the graph with no height, instead
        /// of drawing it anyway.
        /// </summary>
        private bool IsReportQL;
        /// <summary>
        /// Result of the last SpectralCalculation, filled by DataCalcLib.GetResultData together
        /// with calcIntensity and lencal. The calculation Draw, ApplyChanges and
        /// SaveSpectrumCalculation read it.
        /// </summary>
        private double[] calcWavelength;
        /// <summary>
        /// Set by the calculation Draw when it draws the result row: the Y maximum converted back
        /// to counts. ApplyChanges writes it as the new full-scale intensity.
        /// </summary>
        private double calcMaxIntensity;
        /// <summary>
        /// Set by the calculation Draw from the first spectrum's end wavelength, after the unit
        /// factor is applied. ApplyChanges writes it to WavelengthEnd, and calcMaxWavelength to
        /// WavelengthStart.
        /// </summary>
        private double calcMinWavelength;
        private double calcMaxWavelength;
        /// <summary>
        /// Dwell time of the first operand that loads in SpectralCalculation, replaced by 1.0 when
        /// it is below 1e-7. It converts cps results back to counts and becomes the dwell time
        /// written by ApplyChanges.
        /// </summary>
        private double calcSamplingTiem;
        private double[] calcIntensity;
        private int lencal;

        /// <summary>
        /// One renderer per layout. Each lives as long as this list and is reconfigured with
        /// origin, area, data list and settings on every DrawGraph call that selects it.
        /// </summary>
        private GraphQLOverlap3D graphQLOverlap3D = new GraphQLOverlap3D();
        private GraphQLOverlapNormal graphQLOverlapNormal = new GraphQLOverlapNormal();
        private GraphQLTileNormal graphQLTileNormal = new GraphQLTileNormal();
        private GraphQLTileCommonXAxis graphQLTileCommonX = new GraphQLTileCommonXAxis();
        private GraphQLMultiSpectrum graphQLMultiSpectrum = new GraphQLMultiSpectrum();
        /// <summary>
        /// Upper-case operand names (P1..P5) found in the last calculation expression. GetOperands
        /// clears and refills it at each SpectralCalculation.
        /// </summary>
        private List<string> profiles = new List<string>();

        public IData SelectedIData
        {
            get
            {
                return _selectedIData;
            }
            set
            {
                _selectedIData = value;
            }
        }

        #region プロパティ

        private Control control;
        public Control Control
        {
            get { return this.control; }
            set { this.control = value; }
        }

        /// <summary>
        /// Working copy of the multi-display settings. Each drawing path refills it before use,
        /// through CopyFromDataFile, Draw's CopyTo or PrepareTargetSpectrum. It is serialized on
        /// its own under the key drawProps.
        /// </summary>
        private MultiDisplaySettingsProp drawProps = new MultiDisplaySettingsProp();

        public PropsBase DrawProps
        {
            get { return this.drawProps; }
        }
        /// <summary>
        /// Reports only whether drawProps has changed. Changes to DataListProp's own settings are
        /// not included here.
        /// </summary>
        public override bool ListPropsDirty
        {
            get
            {
                return drawProps.Dirty;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Creates an empty QL list and replaces the base DataListProp with a QLDataListProp bound
        /// to this list.
        /// </summary>
        public DataQLList()
            : base(AnalyzerType.QL)
        {
            this.DataListProp = new QLDataListProp(this);
        }

        #endregion

        #region ファイル保存上の関連

        /// <summary>
        /// Restores list settings in a fixed order: base settings, then draw.config under path,
        /// then the spectrum entries pointed at this file. After that it rebuilds the entries if
        /// they no longer match the spectra and derives Results2 from older QN results. Dirty flags
        /// are cleared after each update, so loading alone does not count as an edit.
        /// </summary>
        public override void LoadListProps(DataFile datafile, string path)
        {
            base.LoadListProps(datafile, path);

            //draw.confing
            this.DataListProp.Load(path + "\\draw.config");
            // Runs before UpadateMultiDisplayProp. Entries that are kept therefore carry the
            // current file path, and rebuilt entries get it from SetMultiDispSpectrumProp.
            foreach (SpectrumDispProp s in (this.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp)
            {
                s.SpectrumFileName = datafile.FilePath;
            }

            UpadateMultiDisplayProp(datafile);
            (this.DataListProp as QLDataListProp).MultiDispSettings.ClearDirty();

            UpdateQNProcessProp();
            (this.DataListProp as QLDataListProp).QNProcess.ClearDirty();
        }

        /// <summary>
        /// Keeps the saved spectrum entries only if there are exactly as many entries as spectra
        /// and each entry matches some spectrum. Otherwise it clears them, rebuilds them from the
        /// file and sorts them by start wavelength. For example, three spectra with two saved
        /// entries fail the count check, and three entries where one has an empty Note also force a
        /// rebuild.
        /// </summary>
        private void UpadateMultiDisplayProp(DataFile file)
        {
            bool mult = true;
            MultiDisplaySettingsProp multProp = (this.DataListProp as QLDataListProp).MultiDispSettings;

            //差異があるかチェック
            if (multProp.SpectrumDisp.Count != dataList.Count)
            {
                mult = false;
            }

            if (mult)
            {
                for (int i = 0; i < multProp.SpectrumDisp.Count; i++)
                {
                    bool find = false;
                    SpectrumDispProp target = multProp.SpectrumDisp[i];
                    for (int j = 0; j < dataList.Count; j++)
                    {
                        DataQL ql = dataList[j] as DataQL;
                        CondQLCrystalProp crystal = ql.GetCrystal();
                        // The data name is the crystal name plus "/CH" plus the channel; crystal
                        // name X on channel 2 gives "X/CH2". SetMultiDispSpectrumProp builds
                        // DataName the same way, so rebuilt entries pass this test on the next
                        // load.
                        string name = crystal.Name + "/CH" + crystal.Channel;

                        // A match needs the same crystal type, channel, sequence and data name,
                        // and a non-empty Note. An entry whose Note was cleared therefore counts
                        // as stale.
                        if (target.CrystalType == ql.GetCrystal().Type &&
                            target.Channel == ql.Channel &&
                            target.Sequence == ql.Sequence &&
                            target.DataName == name &&
                            !String.IsNullOrEmpty(target.Note))
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        mult = false;
                        break;
                    }
                }
            }

            // Any mismatch discards all saved entries, including ones that matched. Per-entry
            // display choices are then replaced by values taken from the spectra.
            if (!mult)
            {
                multProp.SpectrumDisp.Clear();
                SetMultiDispSpectrumProp(file);
                SortDisplaySpectrum(multProp);
            }
        }

        /// <summary>
        /// Builds Results2 only when it is empty and both MeasureDatas and Results have entries, so
        /// running it again after a load changes nothing. Each Results row gives one Results2 row
        /// in the same order. The row combines the result's ratios with the fields of the first
        /// measurement for the same element.
        /// </summary>
        private void UpdateQNProcessProp()
        {
            QNProcessProp qnProcess = (this.DataListProp as QLDataListProp).QNProcess;       // QN処理プロパティ
            if (0 < qnProcess.MeasureDatas.Count && 0 < qnProcess.Results.Count && qnProcess.Results2.Count == 0)
            {
                qnProcess.Results2.Clear();
                for (int i = 0; i < qnProcess.Results.Count; i++)
                {
                    QNResult2Prop rslt = new QNResult2Prop();
                    // Used as the measurement when no MeasureDatas entry has the row's element, so
                    // the row then gets a fresh QNMeasureProp's X-ray, crystal, wavelength and
                    // intensity values.
                    QNMeasureProp meas = new QNMeasureProp();
                    rslt.Element = qnProcess.Results[i].Element;
                    for (int j = 0; j < qnProcess.MeasureDatas.Count; j++)
                    {
                        if (rslt.Element.Equals(qnProcess.MeasureDatas[j].Element))
                        {
                            meas = qnProcess.MeasureDatas[j];
                            break;
                        }
                    }
                    rslt.ElementCompound = qnProcess.Results[i].ElementCompound;
                    rslt.XRayType = meas.XRayType;
                    rslt.CrystalName = meas.CrystalName;
                    rslt.PeakWL = meas.PeakWL;
                    rslt.StdIntensity = meas.StdIntensity;
                    rslt.NetIntensity = meas.NetIntensity;
                    rslt.KRatio = qnProcess.Results[i].KRatio;
                    // The weight ratio stored here is the normalized value, WeightRatioNorm, which
                    // is also the value SetOptionalInfoProp shows.
                    rslt.WtRatio = qnProcess.Results[i].WeightRatioNorm;
                    rslt.MolRatio = qnProcess.Results[i].MolRatio;
                    rslt.AtomicRatio = qnProcess.Results[i].AtomicRatio;
                    rslt.CationRatio = qnProcess.Results[i].CationRatio;

                    qnProcess.Results2.Add(rslt);
                }
            }
        }

        /// <summary>
        /// Mirrors LoadListProps: base settings, then draw.config in the same folder, then the QL
        /// X-ray conditions written into the data file itself.
        /// </summary>
        public override void SaveListProps(DataFile datafile, string path)
        {
            base.SaveListProps(datafile, path);

            //draw.confing
            this.DataListProp.SaveAs(path + "\\draw.config");

            //QLCondition
            (this.DataListProp as QLDataListProp).SaveXRays(datafile);
        }

        #endregion

        #region シリアライズ関連

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if (info != null)
            {
                info.AddValue("listProps", this.DataListProp.SaveXml());
            }
            if (info != null)
            {
                info.AddValue("drawProps", this.drawProps.SaveXml());
            }
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected DataQLList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.DataListProp = new QLDataListProp(this);
            this.drawProps = new MultiDisplaySettingsProp();

            //各設定パラメータ
            if (info != null)
            {
                string quantum = info.GetString("listProps");
                if (!String.IsNullOrEmpty(quantum))
                {
                    this.DataListProp.LoadXml(quantum);
                }
            }
            if (info != null)
            {
                string quantum = info.GetString("drawProps");
                if (!String.IsNullOrEmpty(quantum))
                {
                    this.drawProps.LoadXml(quantum);
                }
            }
        }

        #endregion

        #region QLControllerからのコール

        /// <summary>
        /// Seeds the multi-display settings when a measurement starts. Graph colors and axis flags
        /// come from the user's QL config, the layout is overlay with offsets 1/1, and the file
        /// comment becomes the title. Fonts come from the global graph settings, the tile grid is 3
        /// by 2, and the axes show counts against the environment wavelength unit. The smoothing
        /// type is mapped from the app config.
        /// </summary>
        public override void OnMeasureBegin(DataFile dataFile)
        {
            //マルチ表示パラメータのデフォルトセット
            AppQLUserConfigProp appUserConfigProp = (AppQLUserConfigProp)UserService.LoadAppConfig(AnalyzerType.QL);
            AppQLConfigProp appConfigProp = (ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp);

            GraphDisplayProp graphDisplayProp = (this.DataListProp as QLDataListProp).MultiDispSettings.GraphDisplay;
            AppQLMultiDisplayProp appDisplayProp = appUserConfigProp.MultiDisplayProp;

            graphDisplayProp.Intensity = appDisplayProp.Intensity;
            graphDisplayProp.Wavelenth = appDisplayProp.Wavelenth;
            graphDisplayProp.GridColor = appDisplayProp.GridColor;
            graphDisplayProp.AxisColor = appDisplayProp.AxisColor;
            graphDisplayProp.UseLineColor = appDisplayProp.UseLineColor;
            graphDisplayProp.GraphInBkgColor = appDisplayProp.GraphInBkgColor;
            graphDisplayProp.GraphOutBkgColor = appDisplayProp.GraphOutBkgColor;
            graphDisplayProp.IntensityAxisLabel = appDisplayProp.IntensityAxisLabel;
            graphDisplayProp.WavelenthAxisLabel = appDisplayProp.WavelenthAxisLabel;

            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.Type = WaveDisplayType.Overlay;
            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.ThreeD = true;
            // Overlay starts in 3D. It switches to 2D only when both the QLQNMulti system option
            // and the QL config's Overlap2D are set.
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti && appConfigProp.Overlap2D)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.ThreeD = false;
            }
            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.OverlapX = 1;
            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.OverlapY = 1;

            (this.DataListProp as QLDataListProp).MultiDispSettings.GraphDisplay.GraphTitle = dataFile.Props.Comment;

            // A class count of zero is treated as unset and raised to one, so at least one
            // identification class is shown.
            if ((this.DataListProp as QLDataListProp).MultiDispSettings.OptionalInfo.ClassCount == 0)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.OptionalInfo.ClassCount = 1;
            }
            (this.DataListProp as QLDataListProp).MultiDispSettings.DefaultFontHeight = (int)ConfigService.Provider.SysGlobal.GraphFontSize;
            (this.DataListProp as QLDataListProp).MultiDispSettings.FontName = ConfigService.Provider.SysGlobal.GraphFontName;

            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.Vert = 3;
            (this.DataListProp as QLDataListProp).MultiDispSettings.MultiDisplay.Horz = 2;
            (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.UnitY = IntensityType.Counts;
            (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.UnitX = ConfigService.Provider.SysEnv.Application.WLUnit;
            (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.WaveformType = WaveformType.NineteenPointsSmooth;
            // NineteenPointsSmooth is the starting value, and each of the four checks can replace
            // it. Any SmoothingType not named here leaves nineteen-point smoothing.
            if(appConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.FourPoints)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.WaveformType = WaveformType.FourPointsSmooth;
            }
            if (appConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.NineteenPoints)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.WaveformType = WaveformType.NineteenPointsSmooth;
            }
            if (appConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.None)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.WaveformType = WaveformType.NoSmoothing;
            }
            if (appConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.NinetypePoints)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.CommonSetting.WaveformType = WaveformType.NinetypePointsSmooth;
            }
            // Only with the QLQNMulti option does the graph font size for option text come from
            // the overlay font setting. DrawGraph and the other Draw methods test the same option
            // before using GraphFontSize.
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
            {
                (this.DataListProp as QLDataListProp).MultiDispSettings.GraphDisplay.GraphFontSize = appConfigProp.ApplicationDispSettings.OverlayDisplayFontSize;
            }
        }

        /// <summary>
        /// Appends one display entry per spectrum of the given file without clearing the list;
        /// UpadateMultiDisplayProp clears it first. Each entry copies the spectrum's processing and
        /// crystal settings. dataIndex records the position in the file's list, so DisplayDataName
        /// can find the spectrum again.
        /// </summary>
        private void SetMultiDispSpectrumProp(DataFile dataFile)
        {
            MultiDisplaySettingsProp multiDispProp = (this.DataListProp as QLDataListProp).MultiDispSettings;

            // Type set to true makes DrawGraph keep the option text and skip the data-name line.
            // With false, DrawGraph draws the name and switches all option text off.
            multiDispProp.Type = true;

            DataFile file = dataFile;
            int dataCount = file.DataList.Count;
            for (int i = 0; i < dataCount; i++)
            {
                DataQL ql = file.DataList[i] as DataQL;
                int seq = ql.Sequence;
                QLDataProcProp qlDataProc = new QLDataProcProp();
                (ql.DataProp as QLDataProcProp).CopyTo(qlDataProc);
                CondQLCrystalProp crystal = new CondQLCrystalProp();
                ql.GetCrystal().CopyTo(crystal);

                if (null != crystal)
                {
                    string name = crystal.Name + "/CH" + crystal.Channel;

                    SpectrumDispProp spectrumDispProp = new SpectrumDispProp();
                    spectrumDispProp.Multi = true;
                    spectrumDispProp.Channel = crystal.Channel;
                    // DataName and Note both get "name/CHn". UpadateMultiDisplayProp matches
                    // entries on exactly this DataName, and the renderers and label widths read
                    // Note.
                    spectrumDispProp.DataName = name;
                    spectrumDispProp.Note = name;
                    spectrumDispProp.CrystalName = crystal.Name;
                    spectrumDispProp.WavelengthEnd = qlDataProc.Spectrum.WavelengthEnd;
                    spectrumDispProp.WavelengthStart = qlDataProc.Spectrum.WavelengthStart;
                    spectrumDispProp.SpectrumFileName = file.FilePath;
                    spectrumDispProp.CrystalType = crystal.Type;
                    spectrumDispProp.IntensityFS = qlDataProc.Spectrum.IntensityFS;
                    spectrumDispProp.IntensityLength = 1;
                    spectrumDispProp.StepValue = qlDataProc.Spectrum.StepValue;
                    spectrumDispProp.IntensityBG = 0.0;
                    spectrumDispProp.PeakLabelColor = qlDataProc.Spectrum.PeakLabelColor;
                    spectrumDispProp.PeakLabelFontSize = qlDataProc.Spectrum.PeakLabelFontSize;
                    spectrumDispProp.SpectrumLineColor = qlDataProc.Spectrum.SpectrumLineColor;
                    spectrumDispProp.SpectrumLineStyle = qlDataProc.Spectrum.SpectrumLineStyle;
                    spectrumDispProp.Sequence = seq;
                    // Index into the file's DataList. DisplayDataName uses it on this list's
                    // dataList, so the two lists are expected to be in the same order.
                    spectrumDispProp.dataIndex = i;

                    multiDispProp.SpectrumDisp.Add(spectrumDispProp);
                }
            }
            // Marks the first ten entries as shown. Entries from index 10 onward keep the Multi
            // value set when they were created above.
            for (int i = 0; i < multiDispProp.SpectrumDisp.Count; i++)
            {
                if (i >= 10)
                {
                    break;
                }
                multiDispProp.SpectrumDisp[i].Multi = true;
            }
        }

        /// <summary>
        /// Runs only when the list has at least one data file. It copies the file's quantitation
        /// settings, enables identification classes up to PresetClassLevel, runs identification,
        /// and pushes each spectrum's QL process settings into that spectrum. Then it sets the
        /// default sort, quantifies, and finally appends display entries for the file. For example,
        /// PresetClassLevel 2 enables Class1 and Class2; class 1 is always enabled.
        /// </summary>
        public override void OnMeasureEnd(DataFile dataFile)
        {
            if (base.DataFileList.Count > 0)
            {
                (dataFile.Condition as CondQLProp).Quantitize.CopyTo((this.DataListProp as QLDataListProp).QNProcess.Quantitize);

                AppQLConfigProp config = (ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp);
                (this.DataListProp as QLDataListProp).QNProcess.Class1 = true;
                if (config.PresetClassLevel > 1)
                {
                    (this.DataListProp as QLDataListProp).QNProcess.Class2 = true;
                }
                if (config.PresetClassLevel > 2)
                {
                    (this.DataListProp as QLDataListProp).QNProcess.Class3 = true;
                }

                (this.DataListProp as QLDataListProp).Identify();

                foreach (DataQL ql in this.dataList)
                {
                    ql.SetQLProcessProp((ql.DataProp as QLDataProcProp).QLProcess);
                }

                (this.DataListProp as QLDataListProp).SetDefaultSort();
                (this.DataListProp as QLDataListProp).Quantitize(true);

                SetMultiDispSpectrumProp(dataFile);
            }
        }
        #endregion

        #region サムネイル表示

        /// <summary>
        /// Draws an overlay preview. It refreshes drawProps from the stored settings, forces
        /// overlay with offsets 5/5, hides option text and picks the spectra to show. It then
        /// renders into a metafile four times the requested size and draws that scaled down onto g;
        /// a 200x150 thumbnail is rendered at 800x600. Any exception is caught and ignored, leaving
        /// whatever had been drawn.
        /// </summary>
        protected override void DrawThumbnail(Graphics g, int width, int height)
        {
            if (null == g)
            {
                return;
            }

            try
            {
                CopyFromDataFile(this.drawProps);

                this.drawProps.MultiDisplay.ThreeD = true;

                AppQLConfigProp appConfigProp = (ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp);
                if (ConfigService.Provider.SysEnv.Option.QLQNMulti && appConfigProp.Overlap2D)
                {
                    this.drawProps.MultiDisplay.ThreeD = false;
                }
                this.drawProps.MultiDisplay.Type = WaveDisplayType.Overlay;
                this.drawProps.MultiDisplay.OverlapX = 5;
                this.drawProps.MultiDisplay.OverlapY = 5;
                this.drawProps.OptionalInfo.Cond = false;
                this.drawProps.OptionalInfo.Identification = false;
                this.drawProps.OptionalInfo.QuantitizeResult = false;

                // Needs g only to measure label widths. It runs before defaultFont is replaced,
                // because it makes and disposes its own fonts.
                this.PrepareTargetSpectrum(g);

                // Drawing at four times the size and scaling down lets fonts and line widths sized
                // for a full graph fit the small thumbnail.
                using (EnhancedMetafile clone = new EnhancedMetafile(width * 4, height * 4))
                {
                    Graphics graphics = clone.Graphics;
                    graphics.TextRenderingHint = g.TextRenderingHint;
                    graphics.PixelOffsetMode = g.PixelOffsetMode;
                    graphics.SmoothingMode = g.SmoothingMode;
                    // The font from any earlier draw is released before the global graph font and
                    // size replace it. DrawGraph reads this font for line heights and the
                    // data-name line.
                    if (this.defaultFont != null)
                    {
                        this.defaultFont.Dispose();
                    }
                    this.drawProps.FontName = ConfigService.Provider.SysGlobal.GraphFontName;
                    this.drawProps.DefaultFontHeight = (int)ConfigService.Provider.SysGlobal.GraphFontSize;
                    this.defaultFont = new Font(this.drawProps.FontName, this.drawProps.DefaultFontHeight);

                    //グラフ描画
                    DrawGraph(graphics, width * 4, height * 4);

                    // Scales the 4x metafile into the width x height area at the origin of g.
                    clone.Draw(g, 0, 0, width, height);
                }
            }
            catch
            {
                // ビューリストの大ヤジロベエと化するのを抑制
            }
        }

        /// <summary>
        /// Copies the list's stored multi-display settings into props. If the stored settings have
        /// no spectrum entries, it builds one per spectrum from that spectrum's Spectrum settings,
        /// with dataIndex numbered from zero. i is incremented before the test, so i &lt;= 10 marks
        /// the first ten entries (indexes 0..9) as shown.
        /// </summary>
        private void CopyFromDataFile(MultiDisplaySettingsProp props)
        {
            ((QLDataListProp)this.DataListProp).MultiDispSettings.CopyTo(props);

            if (props.SpectrumDisp.Count == 0)
            {
                int i = 0;
                foreach (IData data in this.dataList)
                {
                    SpectrumDispProp spec = new SpectrumDispProp();

                    ((data as DataQL).DataProp as QLDataProcProp).Spectrum.CopyTo(spec);
                    spec.dataIndex = i;
                    i++;

                    if (i <= 10)
                    {
                        spec.Multi = true;
                    }

                    props.SpectrumDisp.Add(spec);
                }
            }
        }

        #endregion

        #region ViewListからのコール

        /// <summary>
        /// Narrows drawProps to the spectra that will be drawn and recomputes the ranges the
        /// renderers scale to. A scratch copy keeps only entries with Multi set, measures their
        /// labels and tracks the extremes. In tile (Display) mode, drawProps is then refilled with
        /// one page of entries and the extremes are recomputed for that page. In other modes the
        /// scratch copy replaces drawProps as a whole.
        /// </summary>
        private void PrepareTargetSpectrum(Graphics graphics)
        {
            // 描画パラメータをコピー
            MultiDisplaySettingsProp desktopProp = new MultiDisplaySettingsProp();
            drawProps.CopyTo(desktopProp);

            Font font = new Font(drawProps.FontName, drawProps.DefaultFontHeight);
            Font newFont = null;
            // A separate font is used for option-sized labels only with the QLQNMulti option and a
            // positive GraphFontSize; otherwise both labels and notes use the drawProps font.
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti && 0 < desktopProp.GraphDisplay.GraphFontSize)
            {
                newFont = new Font(desktopProp.FontName, desktopProp.GraphDisplay.GraphFontSize);
            }
            else
            {
                newFont = font;
            }

            // 対象分光スペクトルを特定、描画範囲の指定
            desktopProp.SpectrumDisp.Clear();
            // Sentinel values, so the first kept entry sets every extreme. If no entry has Multi
            // set, they stay at the sentinels and are copied into drawProps that way.
            desktopProp.MaxIntensity = double.MinValue;
            desktopProp.MaxNoteLength = int.MinValue;
            desktopProp.MaxWavelength = double.MinValue;
            desktopProp.MinWavelength = double.MaxValue;

            foreach (SpectrumDispProp spectrum in this.drawProps.SpectrumDisp)
            {
                if (spectrum.Multi)
                {
                    SpectrumDispProp p = new SpectrumDispProp();
                    spectrum.CopyTo(p);

                    desktopProp.SpectrumDisp.Add(p);

                    string name = spectrum.Note;
                    // In 3D or overlay with condition info on, the label is the wavelength range
                    // "start - end" in the X unit instead of the Note, so its width is measured
                    // from that text.
                    if (drawProps.MultiDisplay.ThreeD || drawProps.MultiDisplay.Type == WaveDisplayType.Overlay)
                    {
                        if (this.drawProps.OptionalInfo.Cond)
                        {
                            name = p.WavelengthStart.ToValueString(this.drawProps.CommonSetting.UnitX) + " - " + p.WavelengthEnd.ToValueString(this.drawProps.CommonSetting.UnitX);
                        }
                    }

                    spectrum.NoteLength = (int)graphics.MeasureString(name, newFont).Width;
                    if (desktopProp.MaxIntensity <= spectrum.IntensityFS)
                    {
                        desktopProp.MaxIntensity = spectrum.IntensityFS;
                    }
                    if (desktopProp.MaxNoteLength <= spectrum.NoteLength)
                    {
                        desktopProp.MaxNoteLength = spectrum.NoteLength;
                    }
                    // End wavelength feeds the minimum and start wavelength the maximum, both in
                    // mm. Spectra are therefore treated as running from a larger start to a
                    // smaller end.
                    if (desktopProp.MinWavelength >= spectrum.WavelengthEnd.GetValue(WavelengthUnit.mm))
                    {
                        desktopProp.MinWavelength = spectrum.WavelengthEnd.GetValue(WavelengthUnit.mm);
                    }
                    if (desktopProp.MaxWavelength <= spectrum.WavelengthStart.GetValue(WavelengthUnit.mm))
                    {
                        desktopProp.MaxWavelength = spectrum.WavelengthStart.GetValue(WavelengthUnit.mm);
                    }
                }
            }

            // Tile mode shows Vert x Horz entries per page, starting at ScrollPos times that
            // count. With Vert 3, Horz 2 and ScrollPos 1, entries 6..11 are kept, and the loop
            // stops early at the end of the list.
            if (drawProps.MultiDisplay.Type == WaveDisplayType.Display)
            {
                int width = this.drawProps.MultiDisplay.Vert * this.drawProps.MultiDisplay.Horz;
                int start = width * this.drawProps.MultiDisplay.ScrollPos;
                int count = desktopProp.SpectrumDisp.Count;
                this.drawProps.SpectrumDisp.Clear();
                this.drawProps.MaxIntensity = 0.0;
                this.drawProps.MaxIntLength = 0;
                this.drawProps.MaxNoteLength = 0;
                this.drawProps.MaxIntensity = double.MinValue;
                this.drawProps.MaxNoteLength = int.MinValue;
                this.drawProps.MaxWavelength = double.MinValue;
                this.drawProps.MinWavelength = double.MaxValue;

                for (int i = start; i < (width + start); i++)
                {
                    if (i >= count)
                    {
                        break;
                    }
                    // In tile mode the note is always measured with the drawProps font, whatever
                    // the overlay label rule above chose.
                    desktopProp.SpectrumDisp[i].NoteLength = (int)graphics.MeasureString(desktopProp.SpectrumDisp[i].Note, font).Width;

                    this.drawProps.SpectrumDisp.Add(desktopProp.SpectrumDisp[i]);

                    if (this.drawProps.MaxIntensity < desktopProp.SpectrumDisp[i].IntensityFS)
                    {
                        this.drawProps.MaxIntensity = desktopProp.SpectrumDisp[i].IntensityFS;
                    }
                    if (this.drawProps.MaxNoteLength < desktopProp.SpectrumDisp[i].NoteLength)
                    {
                        this.drawProps.MaxNoteLength = desktopProp.SpectrumDisp[i].NoteLength;
                    }
                    if (this.drawProps.MinWavelength >= desktopProp.SpectrumDisp[i].WavelengthEnd.GetValue(WavelengthUnit.mm))
                    {
                        this.drawProps.MinWavelength = desktopProp.SpectrumDisp[i].WavelengthEnd.GetValue(WavelengthUnit.mm);
                    }
                    if (this.drawProps.MaxWavelength <= desktopProp.SpectrumDisp[i].WavelengthStart.GetValue(WavelengthUnit.mm))
                    {
                        this.drawProps.MaxWavelength = desktopProp.SpectrumDisp[i].WavelengthStart.GetValue(WavelengthUnit.mm);
                    }
                }
            }
            else
            {
                // In overlay and multi-element modes, all shown entries and the extremes from the
                // scan above replace drawProps wholesale.
                desktopProp.CopyTo(this.drawProps);
            }

            // newFont is disposed only when it is a separate instance, then font itself, so
            // neither font outlives this call.
            if (newFont != font)
            {
                newFont.Dispose();
            }
            if (null != font)
            {
                font.Dispose();
            }
        }

        /// <summary>
        /// Renders into an enhanced metafile of the requested size with high-quality text and shape
        /// settings, and returns the metafile's stream. props must be a MultiDisplaySettingsProp,
        /// because Draw casts it.
        /// </summary>
        public override MemoryStream MakeImage(int width, int height, PropsBase props)
        {
            MemoryStream stream;
            using (EnhancedMetafile clone = new EnhancedMetafile(width, height))
            {
                clone.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                clone.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                clone.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                //描画処理へ
                Draw(clone.Graphics, width, height, props);

                stream = clone.MemoryStream;
            }
            return stream;
        }

        /// <summary>
        /// Draws with settings supplied by the caller. It copies them into drawProps and recreates
        /// defaultFont, measures every entry's label, and recomputes the intensity and wavelength
        /// extremes over all entries, not only those with Multi set. DrawGraph then does the layout
        /// and rendering.
        /// </summary>
        public override void Draw(Graphics graphics, int width, int height, PropsBase props)
        {
            if (null == graphics)
            {
                return;
            }

            (props as MultiDisplaySettingsProp).CopyTo(this.drawProps);

            if (this.defaultFont != null)
            {
                this.defaultFont.Dispose();
            }
            this.defaultFont = new Font(this.drawProps.FontName, this.drawProps.DefaultFontHeight);

            Font newFont = null;
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti && 0 < this.drawProps.GraphDisplay.GraphFontSize)
            {
                newFont = new Font(this.drawProps.FontName, this.drawProps.GraphDisplay.GraphFontSize);
            }
            else
            {
                newFont = this.defaultFont;
            }

            // The clamp to 8..12 happens after defaultFont was created from the unclamped value.
            // Only the renderers, through DrawParams.FontSize, see the clamped height: 14 becomes
            // 12 and 6 becomes 8.
            if (this.drawProps.DefaultFontHeight > 12)
            {
                this.drawProps.DefaultFontHeight = 12;
            }
            if (this.drawProps.DefaultFontHeight < 8)
            {
                this.drawProps.DefaultFontHeight = 8;
            }

            this.drawProps.MaxIntensity = double.MinValue;
            this.drawProps.MaxWavelength = double.MinValue;
            this.drawProps.MinWavelength = double.MaxValue;
            this.drawProps.MaxNoteLength = 0;
            // Width of "99999" in the option font. DisplayDataName uses it as the left offset for
            // the data-name line, and it travels to the renderers inside drawProps.
            this.drawProps.MaxIntLength = (int)graphics.MeasureString("99999", newFont).Width;
            for (int i = 0; i < this.drawProps.SpectrumDisp.Count; i++)
            {
                SpectrumDispProp prop = this.drawProps.SpectrumDisp[i];

                // Same label rule as PrepareTargetSpectrum: 3D or overlay with condition info
                // measures the wavelength range text in the option font. Everything else measures
                // the Note in the default font.
                if (this.drawProps.MultiDisplay.ThreeD || drawProps.MultiDisplay.Type == WaveDisplayType.Overlay)
                {
                    if (this.drawProps.OptionalInfo.Cond)
                    {
                        prop.NoteLength = (int)graphics.MeasureString(prop.WavelengthStart.ToValueString(this.drawProps.CommonSetting.UnitX) + " - " + prop.WavelengthEnd.ToValueString(this.drawProps.CommonSetting.UnitX), newFont).Width;
                    }
                    else
                    {
                        prop.NoteLength = (int)graphics.MeasureString(prop.Note, this.defaultFont).Width;
                    }
                }
                else
                {
                    prop.NoteLength = (int)graphics.MeasureString(prop.Note, this.defaultFont).Width;
                }

                if (prop.NoteLength > this.drawProps.MaxNoteLength)
                {
                    this.drawProps.MaxNoteLength = prop.NoteLength;
                }
                if (this.drawProps.MaxIntensity <= prop.IntensityFS)
                {
                    this.drawProps.MaxIntensity = prop.IntensityFS;
                }
                if (this.drawProps.MinWavelength >= prop.WavelengthEnd.GetValue(WavelengthUnit.mm))
                {
                    this.drawProps.MinWavelength = prop.WavelengthEnd.GetValue(WavelengthUnit.mm);
                }
                if (this.drawProps.MaxWavelength <= prop.WavelengthStart.GetValue(WavelengthUnit.mm))
                {
                    this.drawProps.MaxWavelength = prop.WavelengthStart.GetValue(WavelengthUnit.mm);
                }
            }

            DrawGraph(graphics, width, height);

            defaultFont.Dispose();

            if (newFont != null)
            {
                newFont.Dispose();
            }
        }

        // 描画
        private void DrawGraph(Graphics graphics, int width, int height)
        {
            // DrawGraph lays out one frame. It fills the background, and reserves a condition line
            // at the top and quantitation and identification blocks at the bottom by moving
            // graphLocY and shrinking height. Then it hands the remaining area to the renderer
            // chosen by the display type. LINEGAP is a quarter of the default font height,
            // rounded; for example height 16 gives 4.
            int graphLocX;
            int graphLocY;
            int LINEGAP;


            using (SolidBrush strBrush = new SolidBrush(this.drawProps.GraphDisplay.GraphOutBkgColor))
            {
                graphics.FillRectangle(strBrush, 0, 0, width, height);
            }

            // Type true turns off the common X axis, so the common-axis tile renderer below is
            // used only when Type is false. Type false instead draws the data name and turns every
            // option block off.
            if (this.drawProps.Type)
            {
                this.drawProps.MultiDisplay.CommonXAxis = false;
            }
            else
            {
                this.DisplayDataName(graphics, this.defaultFont, 0, 0);
                this.drawProps.OptionalInfo.Cond = false;
                this.drawProps.OptionalInfo.Identification = false;
                this.drawProps.OptionalInfo.QuantitizeResult = false;
            }
            graphLocX = 0;
            graphLocY = 0;
            LINEGAP = (int)Math.Round((this.defaultFont.Height / 4.0));

            // 2D overlay with the QLQNMulti option sizes the option text by GraphFontSize. In this
            // branch the reserved heights always apply, without the report fit check used in the
            // branch below.
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti
                && this.drawProps.MultiDisplay.Type == WaveDisplayType.Overlay
                && !this.drawProps.MultiDisplay.ThreeD)
            {
                // The condition line takes one line of this font from the top: the graph origin
                // moves down by that height and the graph loses the same amount.
                if (this.drawProps.OptionalInfo.Cond)
                {
                    Font condFont = new Font(this.drawProps.FontName, this.drawProps.GraphDisplay.GraphFontSize);
                    graphLocY = condFont.Height;
                    height -= graphLocY;

                    this.CondOptionInfo(graphics, condFont, (int)condFont.Size, condFont.Height);
                    condFont.Dispose();
                }
                if (this.drawProps.OptionalInfo.QuantitizeResult)
                {
                    Font resultFont = new Font(this.drawProps.FontName, this.drawProps.GraphDisplay.GraphFontSize);
                    // Reserves five lines plus one per result row at the bottom. With font height
                    // 16, LINEGAP 4 and 3 results: 5x16 + 5x4 = 100, plus 3x16 + 4x2 = 56, so 156
                    // px leave the graph. The table starts at graphLocY + the reduced height,
                    // directly below the graph.
                    height -= resultFont.Height * 5 + LINEGAP * 5;
                    if (this.drawProps.OptionDisplay1.QuantitizeResults.Count > 0)
                    {
                        height -= resultFont.Height * this.drawProps.OptionDisplay1.QuantitizeResults.Count + LINEGAP * (this.drawProps.OptionDisplay1.QuantitizeResults.Count - 1);
                    }
                    this.ResultOptionInfo(graphics, resultFont, (int)resultFont.Size, graphLocY + height);
                    resultFont.Dispose();
                }
                if (this.drawProps.OptionalInfo.Identification)
                {
                    int class_cnt = 0;
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class1Elements))
                    {
                        class_cnt++;
                    }
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class2Elements))
                    {
                        class_cnt++;
                    }
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class3Elements))
                    {
                        class_cnt++;
                    }
                    Font identFont = new Font(this.drawProps.FontName, this.drawProps.GraphDisplay.GraphFontSize);
                    // Reserves two lines plus one per non-empty class. With font 16, LINEGAP 4 and
                    // two classes: 32 + 4 + (32 + 8) = 76 px. This is subtracted after the
                    // quantitation space, so the identification block sits between the graph and
                    // the quantitation table.
                    height -= identFont.Height * 2 + LINEGAP + (class_cnt * identFont.Height + LINEGAP * class_cnt);
                    this.IdentificationOptionInfo(graphics, identFont, (int)identFont.Size, graphLocY + height);
                    identFont.Dispose();
                }
            }
            else if (this.drawProps.MultiDisplay.Type == WaveDisplayType.MultipleElement
                || this.drawProps.MultiDisplay.Type == WaveDisplayType.Overlay)
            {
                if (this.drawProps.OptionalInfo.Cond)
                {
                    graphLocY = this.defaultFont.Height;
                    height -= graphLocY;

                    this.CondOptionInfo(graphics, this.defaultFont, (int)this.defaultFont.Size, this.defaultFont.Height);
                }
                // In reports, a block that would leave the graph no height is skipped, and once
                // quantitation is skipped identification is skipped too. Outside reports both
                // blocks are drawn even if the height becomes zero or negative.
                bool optionsFit = true;
                int locHeight = height;
                if(this.drawProps.OptionalInfo.QuantitizeResult)
                {
                    locHeight -= this.defaultFont.Height * 5 + LINEGAP * 5;
                    if (this.drawProps.OptionDisplay1.QuantitizeResults.Count > 0)
                    {
                        locHeight -= this.defaultFont.Height * this.drawProps.OptionDisplay1.QuantitizeResults.Count + LINEGAP * (this.drawProps.OptionDisplay1.QuantitizeResults.Count - 1);
                    }
                    if (locHeight > 0 || (!IsReportQL))
                    {
                        this.ResultOptionInfo(graphics, this.defaultFont, (int)this.defaultFont.Size, graphLocY + locHeight);
                        height = locHeight;
                    }
                    else
                    {
                        optionsFit = false;
                    }
                }
                if (this.drawProps.OptionalInfo.Identification && optionsFit)
                {
                    int class_cnt = 0;
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class1Elements))
                    {
                        class_cnt++;
                    }
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class2Elements))
                    {
                        class_cnt++;
                    }
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class3Elements))
                    {
                        class_cnt++;
                    }
                    // locHeight already includes any quantitation space, so identification is
                    // stacked above the table. height is updated only when the block is drawn.
                    locHeight -= this.defaultFont.Height * 2 + LINEGAP + (class_cnt * this.defaultFont.Height + LINEGAP * class_cnt);
                    if (locHeight > 0 || (!IsReportQL))
                    {
                        this.IdentificationOptionInfo(graphics, this.defaultFont, (int)this.defaultFont.Size, graphLocY + locHeight);
                        height = locHeight;
                    }
                }
            }

            // Overlay and multi-element use the height left after the reservations above. Tile
            // mode was not handled by those branches and reserves its own condition line.
            switch (drawProps.MultiDisplay.Type)
            {
                case WaveDisplayType.Overlay:
                    // Overlay switches off the Intensity and Wavelenth flags in drawProps before
                    // its renderer reads them.
                    this.drawProps.GraphDisplay.Intensity = false;
                    this.drawProps.GraphDisplay.Wavelenth = false;
                    if (this.drawProps.MultiDisplay.ThreeD)
                    {
                        // Each renderer gets the origin and area left after reservations, this
                        // list's spectra, and a DrawParams carrying the clamped font height and
                        // font name.
                        this.graphQLOverlap3D.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width, height);
                        this.graphQLOverlap3D.SetDataList(base.dataList);
                        DrawParams parameters = new DrawParams();
                        parameters.FontSize = this.drawProps.DefaultFontHeight;
                        parameters.DefaultFontName = this.drawProps.FontName;
                        this.graphQLOverlap3D.SetNewDrawprops(parameters, this.drawProps);
                        this.graphQLOverlap3D.Draw(graphics, width, height);
                    }
                    else
                    {
                        this.graphQLOverlapNormal.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width, height);
                        this.graphQLOverlapNormal.SetDataList(base.dataList);
                        DrawParams overlapParams = new DrawParams();
                        overlapParams.FontSize = this.drawProps.DefaultFontHeight;
                        overlapParams.DefaultFontName = this.drawProps.FontName;
                        this.graphQLOverlapNormal.SetNewDrawprops(overlapParams, this.drawProps);
                        this.graphQLOverlapNormal.Draw(graphics, width, height);
                    }
                    return;

                // Tile mode may also draw condition text from the top-level branches above. The
                // condition line here is reserved from the full height.
                case WaveDisplayType.Display:
                    if (this.drawProps.OptionalInfo.Cond)
                    {
                        graphLocY = this.defaultFont.Height;
                        height -= graphLocY;
                        this.CondOptionInfo(graphics, this.defaultFont, (int)this.defaultFont.Size, this.defaultFont.Height);
                    }
                    // Reached only when drawProps.Type is false, since the start of this method
                    // clears CommonXAxis otherwise. In that case the option flags were also
                    // cleared, so no side panel is drawn.
                    if (this.drawProps.MultiDisplay.CommonXAxis)
                    {
                        this.graphQLTileCommonX.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width, height);
                        this.graphQLTileCommonX.SetDataList(base.dataList);
                        DrawParams tileCommonXParams = new DrawParams();
                        tileCommonXParams.FontSize = this.drawProps.DefaultFontHeight;
                        tileCommonXParams.DefaultFontName = this.drawProps.FontName;
                        this.graphQLTileCommonX.SetDrawprops(tileCommonXParams, this.drawProps);
                        this.graphQLTileCommonX.Draw(graphics, width, height);
                    }
                    else
                    {
                        // Without a common X axis, identification and quantitation go into a fixed
                        // right-hand column of OPTIONQLWIDTH (300 px), and the tile grid is
                        // narrowed by that width. MaxLength stays 0 when neither block is on, so
                        // the renderer gets the full width.
                        this.drawProps.OptionalInfo.MaxLength = 0;
                        if (this.drawProps.OptionalInfo.Identification || this.drawProps.OptionalInfo.QuantitizeResult)
                        {
                            this.drawProps.OptionalInfo.MaxLength = OPTIONQLWIDTH;
                            int OptionY = (this.defaultFont.Height * 2 + LINEGAP * 2);


                            if (this.drawProps.OptionalInfo.Identification)
                            {
                                int class_cnt = 0;
                                if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class1Elements))
                                {
                                    class_cnt++;
                                }
                                if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class2Elements))
                                {
                                    class_cnt++;
                                }
                                if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class3Elements))
                                {
                                    class_cnt++;
                                }

                                // The panel X is width - 300 - font size. For width 1000 and font
                                // size 9 it is 691, and the helper adds 20 px of indent in tile
                                // mode. Identification starts two lines plus two gaps below the
                                // top.
                                this.IdentificationOptionInfo(graphics, this.defaultFont, width - this.drawProps.OptionalInfo.MaxLength - (int)this.defaultFont.Size, graphLocY + OptionY);
                                // Moves the quantitation table below the identification block.
                                // With two classes, font 16 and LINEGAP 4: 32 + 4 + (32 + 4) = 72
                                // px.
                                OptionY += this.defaultFont.Height * 2 + LINEGAP + (class_cnt * this.defaultFont.Height + LINEGAP * (class_cnt - 1));
                            }
                            if (this.drawProps.OptionalInfo.QuantitizeResult)
                            {
                                this.ResultOptionInfo(graphics, this.defaultFont, width - this.drawProps.OptionalInfo.MaxLength - (int)this.defaultFont.Size, graphLocY + OptionY);
                            }

                            this.graphQLTileNormal.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width - this.drawProps.OptionalInfo.MaxLength, height);
                        }
                        else
                        {
                            this.graphQLTileNormal.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width, height);
                        }

                        this.graphQLTileNormal.SetDataList(base.dataList);
                        DrawParams tileParams = new DrawParams();
                        tileParams.FontSize = this.drawProps.DefaultFontHeight;
                        tileParams.DefaultFontName = this.drawProps.FontName;
                        this.graphQLTileNormal.SetDrawprops(tileParams, this.drawProps);
                        this.graphQLTileNormal.Draw(graphics, width, height);
                    }
                    return;

                case WaveDisplayType.MultipleElement:
                    this.graphQLMultiSpectrum.SetOriginWidthHeight(new PointF(graphLocX, graphLocY), width, height);
                    this.graphQLMultiSpectrum.SetDataList(base.dataList);
                    DrawParams multiSpectrumParams = new DrawParams();
                    multiSpectrumParams.FontSize = this.drawProps.DefaultFontHeight;
                    multiSpectrumParams.DefaultFontName = this.drawProps.FontName;
                    this.graphQLMultiSpectrum.SetNewDrawprops(multiSpectrumParams, this.drawProps);
                    this.graphQLMultiSpectrum.Draw(graphics, width, height);
                    break;
            }
        }

        /// <summary>
        /// Draws the condition text in the axis color, 5 px right of graphLocX, only when Type is
        /// set. Callers pass the font size as X and the font height as Y.
        /// </summary>
        private void CondOptionInfo(Graphics graphics, Font strFont, int graphLocX, int graphLocY)
        {
            if (this.drawProps.Type)
            {
                OptionDisplayProp1 drawProp = this.drawProps.OptionDisplay1;
                SolidBrush strBrush = new SolidBrush(this.drawProps.GraphDisplay.AxisColor);
                graphics.DrawString(drawProp.Conditions, strFont, strBrush, new PointF(graphLocX + 5, graphLocY));
                strBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the identification title, then the non-empty class strings, in the axis color and
        /// only when Type is set. Text is indented 70 px outside tile mode and 20 px in it. In tile
        /// mode without a common X axis each class string is wrapped to fit the 300 px side column;
        /// otherwise each class string is drawn whole on its own line.
        /// </summary>
        private void IdentificationOptionInfo(Graphics graphics, Font strFont, int graphLocX, int graphLocY)
        {
            if (this.drawProps.Type)
            {
                int LINEGAP = (int)Math.Round((strFont.Height / 4.0)); // 数行ごとに行を空ける
                int basePosX = graphLocX;

                if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                {
                    basePosX = basePosX + 70;
                }
                else
                {
                    basePosX = basePosX + 20;
                }

                string[] items = new string[3];
                items[0] = this.drawProps.OptionDisplay1.Class1Elements;
                items[1] = this.drawProps.OptionDisplay1.Class2Elements;
                items[2] = this.drawProps.OptionDisplay1.Class3Elements;

                SolidBrush strBrush = new SolidBrush(this.drawProps.GraphDisplay.AxisColor);
                graphics.DrawString(this.drawProps.OptionDisplay1.Identification, strFont, strBrush, new PointF(basePosX, graphLocY));
                graphLocY = graphLocY + strFont.Height + LINEGAP;

                if (this.drawProps.MultiDisplay.Type == WaveDisplayType.Display && (!this.drawProps.MultiDisplay.CommonXAxis))
                {
                    int classLabelX = basePosX + 6;
                    int elementsX = classLabelX;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(items[i]))
                        {
                            // Each non-empty class string must contain a colon. The part before
                            // the first colon is the label, and the comma-separated list after it
                            // (up to any second colon) is the element list.
                            string[] classParts = items[i].Split(':');
                            string[] elements = classParts[1].Split(',');

                            string classLabel = string.Format("{0}{1}", classParts[0], ":");

                            graphics.DrawString(classLabel, strFont, strBrush, new PointF(classLabelX, graphLocY));
                            SizeF size = graphics.MeasureString(classLabel, strFont);
                            elementsX = classLabelX + (int)size.Width;

                            // Width left for elements after the label and a 20 px margin. A 60 px
                            // label leaves 220 px.
                            int disp_width = OPTIONQLWIDTH - (int)size.Width - 20;
                            int base_width = 0;
                            for (int si = 0; si < elements.Length; si++)
                            {
                                elements[si] = elements[si].Trim();

                                string str = "";
                                if (si != elements.Length - 1)
                                {
                                    str = string.Format("{0}{1}", elements[si], ",");
                                }
                                else
                                {
                                    str = elements[si];
                                }

                                size = graphics.MeasureString(str, strFont);
                                int width = base_width + (int)size.Width;
                                // If the next element would overflow a line that already holds
                                // something, the block moves down a line and retries the same
                                // element (si--). An element wider than the whole width is still
                                // drawn alone, because base_width is 0 on a fresh line. Example:
                                // 220 px available, 200 px used, next 30 px wide, 230 > 220, so it
                                // wraps.
                                if (disp_width < width && base_width > 0)
                                {
                                    graphLocY = graphLocY + strFont.Height + LINEGAP;
                                    base_width = 0;
                                    si--;
                                }
                                else
                                {
                                    graphics.DrawString(str, strFont, strBrush, new PointF(elementsX + base_width, graphLocY));
                                    base_width += (int)size.Width;
                                }
                            }
                            // Each class ends with a line feed, so the next class label starts on
                            // its own line even if the last element line was short.
                            graphLocY = graphLocY + strFont.Height + LINEGAP;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class1Elements))
                    {
                        graphics.DrawString(this.drawProps.OptionDisplay1.Class1Elements, strFont, strBrush, new PointF(basePosX + 6, graphLocY));
                        graphLocY = graphLocY + strFont.Height + LINEGAP;
                    }
                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class2Elements))
                    {
                        graphics.DrawString(this.drawProps.OptionDisplay1.Class2Elements, strFont, strBrush, new PointF(basePosX + 6, graphLocY));
                        graphLocY = graphLocY + strFont.Height + LINEGAP;
                    }

                    if (!string.IsNullOrEmpty(this.drawProps.OptionDisplay1.Class3Elements))
                    {
                        graphics.DrawString(this.drawProps.OptionDisplay1.Class3Elements, strFont, strBrush, new PointF(basePosX + 6, graphLocY));
                        graphLocY = graphLocY + strFont.Height + LINEGAP;
                    }
                }
                strBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the quantitation table: method title, a dashed rule, then up to nine columns side
        /// by side. Each column holds the header cell, one cell per result row and a summary cell.
        /// Its width is its widest cell, and columns are placed 15 px apart. Without result rows
        /// only the method title is drawn.
        /// </summary>
        private void ResultOptionInfo(Graphics graphics, Font strFont, int graphLocX, int graphLocY)
        {
            if (this.drawProps.Type)
            {
                int LINEGAP = (int)Math.Round((strFont.Height / 4.0)); // 数行ごとに行を空ける
                int basePosX = graphLocX; // 検出元素情報の文字位置
                if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                {
                    basePosX = basePosX + 70;
                }
                else
                {
                    basePosX = basePosX + 20;
                }
                SolidBrush strBrush = new SolidBrush(this.drawProps.GraphDisplay.AxisColor);
                SizeF size = graphics.MeasureString(this.drawProps.OptionDisplay1.Method, strFont);
                graphics.DrawString(this.drawProps.OptionDisplay1.Method, strFont, strBrush, new PointF(basePosX, graphLocY));
                // The title's height is rounded up before the gap is added, so the rule and table
                // never overlap the title.
                graphLocY = graphLocY + (int)Math.Ceiling(size.Height) + LINEGAP;

                int STARTY = 0; // 検出元素情報座標
                if (this.drawProps.OptionDisplay1.QuantitizeResults.Count > 0)
                {
                    //文字列最大値取得
                    List<float> largest1 = new List<float>();
                    List<float> largest2 = new List<float>();
                    List<float> largest3 = new List<float>();
                    List<float> largest4 = new List<float>();
                    List<float> largest5 = new List<float>();
                    List<float> largest6 = new List<float>();
                    List<float> largest7 = new List<float>();
                    List<float> largest8 = new List<float>();
                    List<float> largest9 = new List<float>();

                    List<string> posart1 = new List<string>();
                    List<string> posart2 = new List<string>();
                    List<string> posart3 = new List<string>();
                    List<string> posart4 = new List<string>();
                    List<string> posart5 = new List<string>();
                    List<string> posart6 = new List<string>();
                    List<string> posart7 = new List<string>();
                    List<string> posart8 = new List<string>();
                    List<string> posart9 = new List<string>();

                    string[] splitHeader = new string[] { "  " };
                    // The header is split on double spaces and needs at least four parts. Columns
                    // five to nine get a header cell only if the header has that many parts.
                    string[] header = this.drawProps.OptionDisplay1.QuantitizeHeader.Split(splitHeader, StringSplitOptions.None);
                    posart1.Add(header[0]);
                    largest1.Add(graphics.MeasureString(header[0], strFont).Width);
                    posart2.Add(header[1]);
                    largest2.Add(graphics.MeasureString(header[1], strFont).Width);
                    posart3.Add(header[2]);
                    largest3.Add(graphics.MeasureString(header[2], strFont).Width);
                    posart4.Add(header[3]);
                    largest4.Add(graphics.MeasureString(header[3], strFont).Width);
                    if (header.Length > 4)
                    {
                        posart5.Add(header[4]);
                        largest5.Add(graphics.MeasureString(header[4], strFont).Width);
                    }
                    if (header.Length > 5)
                    {
                        posart6.Add(header[5]);
                        largest6.Add(graphics.MeasureString(header[5], strFont).Width);
                    }
                    if (header.Length > 6)
                    {
                        posart7.Add(header[6]);
                        largest7.Add(graphics.MeasureString(header[6], strFont).Width);
                    }
                    if (header.Length > 7)
                    {
                        posart8.Add(header[7]);
                        largest8.Add(graphics.MeasureString(header[7], strFont).Width);
                    }
                    if (header.Length > 8)
                    {
                        posart9.Add(header[8]);
                        largest9.Add(graphics.MeasureString(header[8], strFont).Width);
                    }

                    double ddwt_sum = 0.0;  // Wt％の合計値
                    double dITH_sum = 0.0;  // I/I0の合計値
                    for (int i = 0; i < this.drawProps.OptionDisplay1.QuantitizeResults.Count; i++)
                    {
                        // Rows come from SetOptionalInfoProp, with fields joined by single spaces;
                        // runs of spaces are collapsed first. Tile rows hold index, element or
                        // compound, k-ratio, weight and an optional ratio (4 or 5 fields). Other
                        // modes add X-ray type, crystal and peak wavelength after the element, and
                        // optionally a compound after the ratio (7 to 9 fields).
                        string[] str = RemoveExtraSpaces(this.drawProps.OptionDisplay1.QuantitizeResults[i].QuantitizeResult).Split(' ');
                        posart1.Add(str[0]);
                        largest1.Add(graphics.MeasureString(str[0], strFont).Width);

                        posart2.Add(str[1]);
                        largest2.Add(graphics.MeasureString(str[1], strFont).Width);

                        posart3.Add(str[2]);
                        largest3.Add(graphics.MeasureString(str[2], strFont).Width);

                        posart4.Add(str[3]);
                        largest4.Add(graphics.MeasureString(str[3], strFont).Width);
                        if (this.drawProps.MultiDisplay.Type == WaveDisplayType.Display)
                        {
                            dITH_sum += Convert.ToDouble(str[3], CultureInfo.InvariantCulture);
                        }
                        if (str.Length > 4)
                        {
                            posart5.Add(str[4]);
                            largest5.Add(graphics.MeasureString(str[4], strFont).Width);

                            if (this.drawProps.MultiDisplay.Type == WaveDisplayType.Display)
                            {
                                ddwt_sum += Convert.ToDouble(str[4], CultureInfo.InvariantCulture);
                            }
                        }
                        if (str.Length > 5)
                        {
                            posart6.Add(str[5]);
                            largest6.Add(graphics.MeasureString(str[5], strFont).Width);
                        }
                        if (str.Length > 6)
                        {
                            posart7.Add(str[6]);
                            largest7.Add(graphics.MeasureString(str[6], strFont).Width);
                            dITH_sum += Convert.ToDouble(str[6], CultureInfo.InvariantCulture);
                        }
                        if (str.Length > 7)
                        {
                            posart8.Add(str[7]);
                            largest8.Add(graphics.MeasureString(str[7], strFont).Width);
                            double result = 0.0;
                            // An eighth field that does not parse as a number is not summed. That
                            // happens when the compound name takes the place of a ratio.
                            if (double.TryParse(str[7], out result))
                            {
                                ddwt_sum += Convert.ToDouble(str[7], CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                largest8.Add(graphics.MeasureString(str[7], strFont).Width);
                            }
                        }
                        if (str.Length > 8)
                        {
                            posart9.Add(str[8]);
                            largest9.Add(graphics.MeasureString(str[8], strFont).Width);
                        }
                    }

                    // Adds the summary row. It is blank except for the weight column: the fourth
                    // column in tile mode and the seventh otherwise.
                    posart1.Add("");
                    posart2.Add("");
                    posart3.Add("");
                    // The summary row always prints 100.00 with two decimals in the invariant
                    // culture.
                    dITH_sum = 100.0;
                    if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                    {
                        posart4.Add("");
                        posart5.Add("");
                    }
                    else
                    {
                        posart4.Add(dITH_sum.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                        if (posart5.Count > 0)
                        {
                            posart5.Add("");
                        }
                    }
                    if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                    {
                        posart6.Add("");
                        posart7.Add(dITH_sum.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                        if (posart8.Count > 0)
                        {
                            posart8.Add("");
                        }
                        if (posart9.Count > 0)
                        {
                            posart9.Add("");
                        }
                    }

                    // Sort
                    largest1.Sort();
                    largest2.Sort();
                    largest3.Sort();
                    largest4.Sort();
                    largest5.Sort();
                    largest6.Sort();
                    largest7.Sort();
                    largest8.Sort();
                    largest9.Sort();

                    // 最大文字列の長さ
                    int max_width = 0;
                    // Length of the dashed rule: each column's widest cell plus 15. Outside tile
                    // mode columns one to seven must have cells; in tile mode columns one to four.
                    // Example in tile mode: widths 10, 40, 50 and 45 give 145 + 60 = 205.
                    if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                    {
                        max_width = (int)largest1[largest1.Count - 1] + 15;
                        max_width += (int)largest2[largest2.Count - 1] + 15; //データ名
                        max_width += (int)largest3[largest3.Count - 1] + 15; //Wt%
                        max_width += (int)largest4[largest4.Count - 1] + 15; //Wt%Sigma
                        max_width += (int)largest5[largest5.Count - 1] + 15; //分子比
                        max_width += (int)largest6[largest6.Count - 1] + 15; //原子比
                        max_width += (int)largest7[largest7.Count - 1] + 15; //化合物名
                        if (0 < largest8.Count)
                        {
                            max_width += (int)largest8[largest8.Count - 1] + 15;
                        }
                        if (0 < largest9.Count)
                        {
                            max_width += (int)largest9[largest9.Count - 1] + 15;
                        }
                    }
                    else
                    {
                        max_width = (int)largest1[largest1.Count - 1] + 15;
                        max_width += (int)largest2[largest2.Count - 1] + 15; //Wt%
                        max_width += (int)largest3[largest3.Count - 1] + 15; //Wt%Sigma
                        max_width += (int)largest4[largest4.Count - 1] + 15; //Average
                        if (0 < largest5.Count)
                        {
                            max_width += (int)largest5[largest5.Count - 1] + 15; //Average
                        }
                    }

                    Pen p = new Pen(Color.Black);
                    p.DashStyle = DashStyle.Dash;
                    graphics.DrawLine(p, new Point(basePosX, graphLocY), new Point(basePosX + max_width, graphLocY));
                    // Rows start one gap below the rule. Each column restarts from this same
                    // offset (Save_STARTY) so their cells line up in rows.
                    STARTY = STARTY + LINEGAP;

                    int Save_STARTY = STARTY;
                    // First column. After the header, cells get a two-space prefix, as in the
                    // second column; the third column uses four spaces.
                    for (int i = 0; i < posart1.Count; i++)
                    {
                        string str = posart1[i];
                        int line_max_width = (int)largest1[largest1.Count - 1];
                        int cnt = posart1.Count - 1;
                        string s = string.Empty;
                        if (i != 0)
                        {
                            s = "  ";
                        }
                        STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, basePosX, p, i, s + str, line_max_width, false);
                    }

                    STARTY = Save_STARTY;
                    // X of the second column: the first column's widest cell plus 15 to the right
                    // of basePosX. Each later column adds the previous column's width plus 15 in
                    // the same way.
                    int line_base_width = basePosX + (int)largest1[largest1.Count - 1] + 15;
                    for (int i = 0; i < posart2.Count; i++)
                    {
                        string str = posart2[i];
                        int line_max_width = (int)largest2[largest2.Count - 1];
                        int cnt = posart2.Count - 1;
                        string s = string.Empty;
                        if (i != 0)
                        {
                            s = "  ";
                        }
                        STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, s + str, line_max_width, false);
                    }

                    STARTY = Save_STARTY;
                    line_base_width += (int)largest2[largest2.Count - 1] + 15;
                    for (int i = 0; i < posart3.Count; i++)
                    {
                        string str = posart3[i];
                        int line_max_width = (int)largest3[largest3.Count - 1];
                        int cnt = posart3.Count - 1;
                        string s = string.Empty;
                        if (i != 0)
                        {
                            s = "    ";
                        }
                        if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                        {
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, s + str, line_max_width, false);
                        }
                        else
                        {
                            // In tile mode the third and fourth columns are right-aligned within
                            // their width. Outside tile mode they stay left-aligned, and columns
                            // five to eight are always right-aligned.
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, s + str, line_max_width, true);
                        }
                    }
                    line_base_width = line_base_width + (int)largest3[largest3.Count - 1] + 15;

                    STARTY = Save_STARTY;
                    for (int i = 0; i < posart4.Count; i++)
                    {
                        string str = posart4[i];
                        int line_max_width = (int)largest4[largest4.Count - 1];
                        int cnt = posart4.Count - 1;
                        if (this.drawProps.MultiDisplay.Type != WaveDisplayType.Display)
                        {
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, false);
                        }
                        else
                        {
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, true);
                        }
                    }

                    if (0 < posart5.Count)
                    {
                        STARTY = Save_STARTY;
                        // The fifth column is placed here, after the fourth column's width is
                        // added to the running X. If the fifth is absent, later columns are also
                        // skipped, since their lists are empty too.
                        line_base_width = line_base_width + (int)largest4[largest4.Count - 1] + 15;
                        for (int i = 0; i < posart5.Count; i++)
                        {
                            string str = posart5[i];
                            int line_max_width = (int)largest5[largest5.Count - 1];
                            int cnt = posart5.Count - 1;
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, true);
                        }
                    }

                    if (0 < posart6.Count)
                    {
                        STARTY = Save_STARTY;
                        line_base_width = line_base_width + (int)largest5[largest5.Count - 1] + 15;
                        for (int i = 0; i < posart6.Count; i++)
                        {
                            string str = posart6[i];
                            int line_max_width = (int)largest6[largest6.Count - 1];
                            int cnt = posart6.Count - 1;
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, true);
                        }
                    }
                    if (0 < posart7.Count)
                    {
                        STARTY = Save_STARTY;
                        line_base_width = line_base_width + (int)largest6[largest6.Count - 1] + 15;
                        for (int i = 0; i < posart7.Count; i++)
                        {
                            string str = posart7[i];
                            int line_max_width = (int)largest7[largest7.Count - 1];
                            int cnt = posart7.Count - 1;
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, true);
                        }
                    }
                    if (0 < posart8.Count)
                    {
                        STARTY = Save_STARTY;
                        line_base_width = line_base_width + (int)largest7[largest7.Count - 1] + 15;
                        for (int i = 0; i < posart8.Count; i++)
                        {
                            string str = posart8[i];
                            int line_max_width = (int)largest8[largest8.Count - 1];
                            int cnt = posart8.Count - 1;
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, true);
                        }
                    }
                    if (0 < posart9.Count)
                    {
                        STARTY = Save_STARTY;
                        line_base_width = line_base_width + (int)largest8[largest8.Count - 1] + 15;
                        for (int i = 0; i < posart9.Count; i++)
                        {
                            string str = posart9[i];
                            int line_max_width = (int)largest9[largest9.Count - 1];
                            int cnt = posart9.Count - 1;
                            // The ninth column, present only for rows with a trailing compound, is
                            // left-aligned like the text columns.
                            STARTY = DrawColItem(graphics, strFont, graphLocY, LINEGAP, strBrush, STARTY, cnt, line_base_width, p, i, str, line_max_width, false);
                        }
                    }
                    p.Dispose();
                }
                strBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws one cell of a column and returns the Y offset, relative to graphLocY, for the next
        /// cell. Before the first data row (i == 1) and before the last row (i == colCount) it
        /// draws a rule across the column width plus 15 and moves down one gap. Other cells move
        /// down by font height plus gap after drawing. With font 16 and gap 4: header at 4, rule at
        /// 24, first row at 28.
        /// </summary>
        private static int DrawColItem(Graphics graphics, Font strFont, int graphLocY, int LINEGAP, SolidBrush strBrush, int LocY, int colCount, int xLoc, Pen pen, int i, string str, int maxWidth, bool bRight)
        {
            if (i == colCount)
            {
                graphics.DrawLine(pen, new Point(xLoc, graphLocY + LocY), new Point(xLoc + maxWidth + 15, graphLocY + LocY));
                LocY += LINEGAP;
                float right = 0;
                // Right-aligning shifts the text by the column width minus the text width, so a 30
                // px number in a 45 px column starts 15 px in.
                if (bRight)
                {
                    right = maxWidth - graphics.MeasureString(str, strFont).Width;
                }
                graphics.DrawString(str, strFont, strBrush, new PointF(xLoc + right, graphLocY + LocY));
            }
            else
            {
                if (i == 1)
                {
                    graphics.DrawLine(pen, new Point(xLoc, graphLocY + LocY), new Point(xLoc + maxWidth + 15, graphLocY + LocY));
                    LocY += LINEGAP;
                }

                float right = 0;
                if (bRight)
                {
                    right = maxWidth - graphics.MeasureString(str, strFont).Width;
                }
                graphics.DrawString(str, strFont, strBrush, new PointF(xLoc + right, graphLocY + LocY));
                LocY += strFont.Height + LINEGAP;
            }
            return LocY;
        }

        /// <summary>
        /// Collapses each run of spaces to one space. A run at the very start is dropped
        /// completely, because previous starts as the first character: "  a  b " becomes "a b ".
        /// str must be non-empty, because str[0] is read before the loop.
        /// </summary>
        private static string RemoveExtraSpaces(string str)
        {
            string retVal = "";

            // previous initialized with first character
            char previous = str[0];
            for (int i = 0; i < str.Length; i++)
            {

                if (previous == ' ' && str[i] == ' ')
                    continue;

                else
                {
                    retVal += str[i].ToString();
                    previous = str[i];
                }
            }

            // return new string
            return retVal;
        }

        /// <summary>
        /// Draws the resource DataName text followed by the crystal type, for the first entry with
        /// Multi set only, then returns. X is MaxIntLength plus four times the font size;
        /// MaxIntLength 40 and size 9 give 76. dataIndex must be a valid index into this list's
        /// dataList.
        /// </summary>
        private void DisplayDataName(Graphics graphics, Font strFont, int graphLocX, int graphLocY)
        {
            Point point = new Point(this.drawProps.MaxIntLength + (int)(strFont.Size * 4.0), graphLocY);
            int count = this.drawProps.SpectrumDisp.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.drawProps.SpectrumDisp[i].Multi)
                {
                    int dataIndex = this.drawProps.SpectrumDisp[i].dataIndex;

                    DataQL ql = base.dataList[dataIndex] as DataQL;
                    string dataNameText = Calvetix.XB.Epma.Properties.Resources.DataName;
                    dataNameText = dataNameText + ql.GetCrystal().Type.ToString();
                    graphics.DrawString(dataNameText, strFont, Brushes.Black, point);
                    return;
                }
            }
        }

        private bool isApplicationMulti()
        {
            // True when the current AppDomain's friendly name equals ToolType.Application's name.
            // In that case the report Draw keeps the current drawProps instead of reloading them
            // from the stored settings.
            return AppDomain.CurrentDomain.FriendlyName == ToolType.Application.ToString();
        }

        //========================================================================================
        // Viewer内帳票生成時に呼ばれる
        public override MemoryStream MakeImage(ReportDataTypeBase type, int width, int height)
        {
            // Returns null when Draw declines the type (not a graph, or no matching spectrum);
            // otherwise returns the metafile's stream at the requested size.
            MemoryStream stream = null;
            using (EnhancedMetafile mf = new EnhancedMetafile(width, height))
            {
                mf.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                mf.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                mf.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                if (this.Draw(type, mf.Graphics, width, height) == true)
                {
                    stream = mf.MemoryStream;
                }
            }
            return stream;
        }

        /// <summary>
        /// Draws a report graph. For the Multiple filter it prepares drawProps much like the
        /// thumbnail path, then draws with IsReportQL set so blocks that do not fit are dropped.
        /// Preparation: reload settings, fill option text, choose a font height, sort by start
        /// wavelength, pick target spectra and default the peak label colors. For any other filter
        /// it draws the spectrum FindMatch returns, with that spectrum's own view settings and the
        /// requested waveform type.
        /// </summary>
        public bool Draw(ReportDataTypeBase type, Graphics g, int width, int height)
        {
            if (type.Type != ReportDataType.Graph)
            {
                return false;
            }

            ReportDataTypeQL qlType = type as ReportDataTypeQL;

            if(qlType.Filter.Equals(ReportDataTypeQL.FilterTypes.Multiple))
            {
                if (!this.isApplicationMulti())
                {
                    this.CopyFromDataFile(this.drawProps);
                }

                this.SetOptionalInfoProp(this.drawProps);

                if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
                {
                    // With the QLQNMulti option the graph font size is used as is, truncated to an
                    // integer and not clamped.
                    drawProps.DefaultFontHeight = (int)this.drawProps.GraphDisplay.GraphFontSize;
                }
                else
                {
                    // Font height scales with area, 9 at 800x600 (480000 px). Results of 6 or less
                    // become 6, 7 becomes 8, and above 12 becomes 12, so the result is 6 or 8..12.
                    // For example 900x600 gives 10, 400x300 gives 2 and so 6, and 700x500 gives 6.
                    this.drawProps.DefaultFontHeight = (width * height) * 9 / 480000;
                    if (this.drawProps.DefaultFontHeight > 12)
                    {
                        this.drawProps.DefaultFontHeight = 12;
                    }
                    if (this.drawProps.DefaultFontHeight <= 6)
                    {
                        this.drawProps.DefaultFontHeight = 6;
                    }
                    else if (this.drawProps.DefaultFontHeight < 8)
                    {
                        this.drawProps.DefaultFontHeight = 8;
                    }
                }

                if (this.defaultFont != null)
                {
                    this.defaultFont.Dispose();
                }
                this.defaultFont = new Font(this.drawProps.FontName, this.drawProps.DefaultFontHeight);

                // Sorting comes before PrepareTargetSpectrum, so in tile mode the ScrollPos page
                // is taken from the wavelength-sorted order.
                this.SortDisplaySpectrum(this.drawProps);
                this.PrepareTargetSpectrum(g);

                Font newFont = null;
                if (ConfigService.Provider.SysEnv.Option.QLQNMulti && 0 < this.drawProps.GraphDisplay.GraphFontSize)
                {
                    newFont = new Font(this.drawProps.FontName, this.drawProps.GraphDisplay.GraphFontSize);
                }
                else
                {
                    newFont = this.defaultFont;
                }

                if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
                {
                    for (int i = 0; i < this.drawProps.SpectrumDisp.Count; i++)
                    {
                        // With the QLQNMulti option, each entry's peak label color is set to its
                        // line color once. The InitializedPeakLabelColor flag then keeps a color
                        // set afterwards from being overwritten on later draws.
                        if (!this.drawProps.SpectrumDisp[i].InitializedPeakLabelColor)
                        {
                            this.drawProps.SpectrumDisp[i].InitializedPeakLabelColor = true;
                            this.drawProps.SpectrumDisp[i].PeakLabelColor = this.drawProps.SpectrumDisp[i].SpectrumLineColor;
                        }
                    }
                }

                // Measured before a separate newFont is disposed. In the other branch newFont is
                // defaultFont and stays alive for DrawGraph.
                drawProps.MaxIntLength = (int)g.MeasureString("99999", newFont).Width;
                if (newFont != this.defaultFont)
                {
                    newFont.Dispose();
                }

                this.IsReportQL = true;

                //グラフ描画
                DrawGraph(g, width, height);

                this.IsReportQL = false;
            }
            else
            {
                DataQL qlData = this.FindMatch(qlType) as DataQL;
                if (null == qlData)
                {
                    return false;
                }
                DrawParams dp = qlData.CreateViewListDrawParams(g, width, height);

                // The report's GraphicType value is cast straight to WaveformType, so both enums
                // must share numbering.
                dp.WaveFormType = (WaveformType)qlType.GraphicType;
                qlData.DrawGraphQL(g, width, height, dp, null);
            }

            return true;
        }

        /// <summary>
        /// Orders entries by ascending raw start wavelength with repeated passes over adjacent
        /// pairs. When one start is larger than the next, the next entry is moved in front of it,
        /// which is a swap. Equal starts keep their order, and n entries always take n passes of
        /// n-1 comparisons. Example: starts 5, 3, 4 become 3, 5, 4 and then 3, 4, 5.
        /// </summary>
        private void SortDisplaySpectrum(MultiDisplaySettingsProp multiDispProp)
        {
            //分光スペクトル表示が一つのみなら、Xソートを行わない

            int cnt = multiDispProp.SpectrumDisp.Count;
            // Xソート
            for (int i = 0; i < cnt; i++)
            {
                for (int j = 0; j < cnt - 1; j++)
                {
                    double wlFirst = multiDispProp.SpectrumDisp[j].WavelengthStart.RawValue;
                    double wlNext = multiDispProp.SpectrumDisp[j + 1].WavelengthStart.RawValue;
                    if (wlFirst > wlNext)
                    {
                        SpectrumDispProp sort = multiDispProp.SpectrumDisp[j + 1];
                        multiDispProp.SpectrumDisp.RemoveAt(j + 1);
                        multiDispProp.SpectrumDisp.Insert(j, sort);
                    }
                }
            }
        }

        //========================================================================================
        // Viewer内帳票で使用できるかどうかを判定
        public override bool MatchesType(ReportDataTypeBase type)
        {
            // Accepts only QL report types: spectrum data, data comment text, the Multiple filter,
            // or a filter whose channel and direction match a spectrum in this list.
            if (type is ReportDataTypeQL)
            {
                //分光スペクトル
                if (type.Type == ReportDataType.Data)
                {
                    return true;
                }
                //条件
                if ((type.Type == ReportDataType.Text) && type.TextType.Equals(CommentType.CommentData))
                {
                    return true;
                }
                //複数スペクトル
                if (type.Filter.Equals(ReportDataTypeQL.FilterTypes.Multiple))
                {
                    return true;
                }

                IData data = this.FindMatch(type);
                if (null != data)
                {
                    return true;
                }
            }
            return false;
        }

        //========================================================================================
        // ViewerのOutputListControlで表示するリストを作成する場合に呼ばれる
        public override IList<ReportDataTypeBase> GetAvailableTypes(ReportDataTypeBase baseType)
        {
            // Lists the Multiple (all-spectra) choice first. Only when the list comes from exactly
            // one data file does it add one choice per spectrum, filtered by that spectrum's
            // crystal channel and direction.
            List<ReportDataTypeBase> list = new List<ReportDataTypeBase>();

            ReportDataTypeQL type = new ReportDataTypeQL();
            baseType.CopyTo(type);
            type.Filter = ReportDataTypeQL.FilterTypes.Multiple;
            list.Add(type);

            if (this.DataFileList.Count == 1)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    DataQL data = this[i] as DataQL;
                    ReportDataTypeQL dtype = new ReportDataTypeQL();
                    baseType.CopyTo(dtype);
                    dtype.SetFilterChannelDir(data.GetCrystal().Channel, data.GetCrystal().Dir);
                    list.Add(dtype);
                }
            }

            return list;
        }

        // 異なるファイル間でのクリスタル名リストの取得
        public override IList<string> GetCrystalName()
        {
            // Starts with an empty name as the first choice. Crystal names follow only for a
            // single data file, in list order, duplicates included.
            List<string> list = new List<string>();
            list.Add(String.Empty);
            if (this.DataFileList.Count == 1)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    DataQL data = this[i] as DataQL;
                    list.Add(data.GetCrystal().Name);
                }
            }
            return list;
        }

        protected override IData FindMatch(ReportDataTypeBase type)
        {
            // Finds the spectrum for a QL report type; returns null when nothing matches. With
            // FilterCrystalOnly it takes the crystal type of the first spectrum matching direction
            // and channel, or LDE1 if none matches, and returns the first spectrum of that type.
            // Otherwise it returns the first spectrum matching direction and channel. Example:
            // types A/ch1, B/ch2, B/ch3 with a crystal-only filter on ch3 give type B, so index 1
            // is returned.
            ReportDataTypeQL ntype = type as ReportDataTypeQL;
            int index = -1;
            if (ntype.FilterCrystalOnly)
            {
                //クリスタル名が同じでチャンネルが違っていても、その中の最適条件のみ
                CrystalType ct = CrystalType.LDE1;
                for (int i = 0; i < this.Count; i++)
                {
                    DataQL data = this[i] as DataQL;
                    if (data.GetCrystal().Dir == ntype.FilterDir && data.GetCrystal().Channel == ntype.FilterChannel)
                    {
                        ct = data.GetCrystal().Type;
                        break;
                    }
                }
                for (int i = 0; i < this.Count; i++)
                {
                    if ((this[i] as DataQL).GetCrystal().Type == ct)
                    {
                        index = i;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.Count; i++)
                {
                    DataQL data = this[i] as DataQL;
                    if (data.GetCrystal().Dir == ntype.FilterDir && data.GetCrystal().Channel == ntype.FilterChannel)
                    {
                        index = i;
                        break;
                    }
                }
            }
            if (-1 == index)
            {
                return null;
            }
            return this[index];
        }

        /// <summary>
        /// Fills the option text that ResultOptionInfo draws. ClassCount follows the QN flags: 3 if
        /// Class3, else 2 if Class2, else 1. When quantitation display is on, it rebuilds
        /// QuantitizeResults from the sorted QN results. Each result that has a measurement for its
        /// element becomes one space-separated row, numbered from 1; results without one are
        /// skipped and take no number.
        /// </summary>
        private void SetOptionalInfoProp(MultiDisplaySettingsProp _multiDisplayProp)
        {
            QNProcessProp QNProcess = new QNProcessProp();
            (this.DataListProp as QLDataListProp).QNProcess.CopyTo(QNProcess);

            _multiDisplayProp.OptionalInfo.ClassCount = 1;
            if (QNProcess.Class2)
            {
                _multiDisplayProp.OptionalInfo.ClassCount = 2;
            }
            if (QNProcess.Class3)
            {
                _multiDisplayProp.OptionalInfo.ClassCount = 3;
            }

            OptionDisplayProp1 _optionDisplayProp1 = _multiDisplayProp.OptionDisplay1;
            if (_multiDisplayProp.OptionalInfo.QuantitizeResult)
            {
                AppQLConfigProp qlConfig = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;
                string Qn_Format = "F3";
                if (null != qlConfig)
                {
                    // Weight and ratio values use "F" plus the configured digit count, so 3 gives
                    // F3 and 12.3456 prints as 12.346. The k-ratio is always printed with five
                    // decimals.
                    Qn_Format = "F" + qlConfig.ApplicationDispSettings.ElementIdentification.QNValueDigit;
                }

                List<QNResultProp> resultlist = QNProcess.GetSortedResult();

                if (_multiDisplayProp.MultiDisplay.Type == WaveDisplayType.Display)
                {
                    int cnt = 1;
                    _optionDisplayProp1.QuantitizeResults.Clear();
                    foreach (QNResultProp result in resultlist)
                    {
                        MultiResultProp rslt = new MultiResultProp();
                        QNMeasureProp meas = null;

                        foreach (QNMeasureProp measure in QNProcess.MeasureDatas)
                        {
                            if (measure.Element == result.Element)
                            {
                                meas = measure;
                                break;
                            }
                        }


                        if (null != meas)
                        {
                            rslt.QuantitizeResult = cnt.ToString();
                            // In tile rows, the single-phase method shows the compound in place of
                            // the element symbol. A row such as "1 Fe 0.12345 45.678" then carries
                            // the compound name instead of Fe.
                            if (QNProcess.Quantitize.Method != QuantitizeMethod.SinglePhase)
                            {
                                rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.Element;
                            }
                            else
                            {
                                rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.ElementCompound;
                            }
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.KRatio.ToString("F5");
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.WeightRatioNorm.ToString(Qn_Format);

                            string ratioText = string.Empty;
                            // && binds tighter than ||. The mole ratio is shown for NMeas_NBkg or
                            // NMeas with AdditionalInfo and Mole, and always for NetNormalization.
                            // The atomic ratio is shown for the same two types with AdditionalInfo
                            // and not Mole, and always for NIMeas_NIStd. The cases exclude each
                            // other, so a row gains at most one ratio field.
                            if ((QNProcess.Calculation.Intensity == QNIntensityType.NMeas_NBkg || QNProcess.Calculation.Intensity == QNIntensityType.NMeas)
                                && QNProcess.Calculation.AdditionalInfo && QNProcess.Calculation.Mole || QNProcess.Calculation.Intensity == QNIntensityType.NetNormalization)
                            {
                                ratioText = result.MolRatio.ToString(Qn_Format);
                            }
                            if ((QNProcess.Calculation.Intensity == QNIntensityType.NMeas_NBkg || QNProcess.Calculation.Intensity == QNIntensityType.NMeas)
                                && QNProcess.Calculation.AdditionalInfo && !QNProcess.Calculation.Mole || QNProcess.Calculation.Intensity == QNIntensityType.NIMeas_NIStd)
                            {
                                ratioText = result.AtomicRatio.ToString(Qn_Format);
                            }
                            if (ratioText != string.Empty)
                            {
                                rslt.QuantitizeResult = rslt.QuantitizeResult + " " + ratioText;
                            }

                            _optionDisplayProp1.QuantitizeResults.Add(rslt);
                            cnt++;
                        }
                    }
                }
                else
                {
                    // Outside tile mode, rows also carry X-ray type, crystal name and peak
                    // wavelength in the axis unit. ResultOptionInfo counts these when it finds the
                    // weight in the seventh field.
                    Calvetix.XB.Epma.Types.WavelengthUnit defUnit = _multiDisplayProp.CommonSetting.UnitX;
                    int cnt = 1;
                    _optionDisplayProp1.QuantitizeResults.Clear();

                    foreach (QNResultProp result in resultlist)
                    {
                        MultiResultProp rslt = new MultiResultProp();
                        QNMeasureProp meas = null;

                        foreach (QNMeasureProp measure in QNProcess.MeasureDatas)
                        {
                            if (measure.Element == result.Element)
                            {
                                meas = measure;
                                break;
                            }
                        }
                        if (null != meas)
                        {
                            rslt.QuantitizeResult = cnt.ToString();
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.Element;
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + meas.XRayType.ToString();
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + meas.CrystalName;
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + meas.PeakWL.ToValueString(defUnit);
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.KRatio.ToString("F5");
                            rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.WeightRatioNorm.ToString(Qn_Format);

                            string ratioText = string.Empty;
                            if ((QNProcess.Calculation.Intensity == QNIntensityType.NMeas_NBkg || QNProcess.Calculation.Intensity == QNIntensityType.NMeas)
                                && QNProcess.Calculation.AdditionalInfo && QNProcess.Calculation.Mole || QNProcess.Calculation.Intensity == QNIntensityType.NetNormalization)
                            {
                                ratioText = result.MolRatio.ToString(Qn_Format);
                            }
                            if ((QNProcess.Calculation.Intensity == QNIntensityType.NMeas_NBkg || QNProcess.Calculation.Intensity == QNIntensityType.NMeas)
                                && QNProcess.Calculation.AdditionalInfo && !QNProcess.Calculation.Mole || QNProcess.Calculation.Intensity == QNIntensityType.NIMeas_NIStd)
                            {
                                ratioText = result.AtomicRatio.ToString(Qn_Format);
                            }
                            if (ratioText != string.Empty)
                            {
                                rslt.QuantitizeResult = rslt.QuantitizeResult + " " + ratioText;
                            }

                            // For the single-phase method the compound is appended last, giving
                            // the ninth column, or the eighth when no ratio was added.
                            if (QNProcess.Quantitize.Method == QuantitizeMethod.SinglePhase)
                            {
                                rslt.QuantitizeResult = rslt.QuantitizeResult + " " + result.ElementCompound.ToString();
                            }

                            _optionDisplayProp1.QuantitizeResults.Add(rslt);
                            cnt++;
                        }
                    }
                }
            }
        }

        #endregion

        #region ファイル内スペクトル演算

        public double[] CalcWavelength
        {
            get { return calcWavelength; }
            set { calcWavelength = value; }
        }
        public double[] CalcIntensity
        {
            get { return calcIntensity; }
            set { calcIntensity = value; }
        }

        //演算処理
        public bool SpectralCalculation(SpectralCalcProp props)
        {

            // Computes a new spectrum from up to five operands, P1..P5, with DataCalcLib. The
            // expression comes from CalcMode (P1 plus, minus or divided by P2) or from the user's
            // expression. Each operand's SpectrumData row picks the spectrum: row j is
            // dataList[j]. The data is loaded, the calculation run and the result stored in
            // calcWavelength and calcIntensity. A bad expression or a division-by-zero result
            // shows a message and returns false. No expression, or no operand loaded, returns
            // false silently.
            SpectralCalcProp calcProps = new SpectralCalcProp();
            props.CopyTo(calcProps);

            //DataCalcLib
            DataCalcLib lib = new DataCalcLib(DataCalcLib.DataType.XRayProfile);
            // At most five operands; numbers outside 1..5 are ignored in the loading loop below.
            int count = 5;
            lib.SetDataNumber(count);
            lib.SetBaseData(1);//Displayしているスペクトル
            string expression = null;

            switch (calcProps.CalcMode)
            {
                case CalculationTypes.Sum:
                    expression = "P1 + P2";
                    break;
                case CalculationTypes.Subtraction:
                    expression = "P1 - P2";
                    break;
                case CalculationTypes.Division:
                    expression = "P1 / P2";
                    break;
                #region 逆ポーランド
                case CalculationTypes.UserDefined:
                    if (string.IsNullOrEmpty(calcProps.UserDefinedRE))
                    {
                        ResMan.ShowMsgBox(Calvetix.XB.Epma.Properties.Resources.MessageErrorWrongExpression);
                        return false;
                    }
                    expression = calcProps.UserDefinedRE;
                    break;
                #endregion
            }
            if (null == expression)
            {
                return false;
            }

            // GetOperands matches P1..P5 by substring in either case, so "P1 + P3" yields [P1,
            // P3]. More operands than spectra is rejected at once.
            GetOperands(expression, ref profiles);

            if (profiles.Count > this.dataList.Count)
            {
                ResMan.ShowMsgBox(Calvetix.XB.Epma.Properties.Resources.MessageErrorWrongExpression);
                return false;
            }

            List<IData> dataList_ = new List<IData>();
            List<SpectrumDataProp> dataProps = new List<SpectrumDataProp>();
            for (int i = 0; i < profiles.Count; i++)
            {
                for (int j = 0; j < calcProps.SpectrumData.Count; j++)
                {
                    if (profiles[i].Equals(calcProps.SpectrumData[j].CalculationItem))
                    {
                        // SpectrumData row j maps to dataList[j], so the rows must be in the same
                        // order as the spectra. If an operand has no row, the count check below
                        // rejects the expression.
                        dataList_.Add(this.dataList[j]);
                        dataProps.Add(calcProps.SpectrumData[j]);
                        break;
                    }
                }
            }
            if (dataList_.Count != profiles.Count)
            {
                ResMan.ShowMsgBox(Calvetix.XB.Epma.Properties.Resources.MessageErrorWrongExpression);
                return false;
            }

            if (!lib.SetExpression(expression))
            {
                ResMan.ShowMsgBox(Calvetix.XB.Epma.Properties.Resources.MessageErrorWrongExpression);
                return false;
            }

            bool active = false;
            int length = 0;

            for (int i = 0; i < dataProps.Count; i++)
            {
                int number = 0;
                if (dataProps[i].CalculationItem == "P1") number = 1;
                else if (dataProps[i].CalculationItem == "P2") number = 2;
                else if (dataProps[i].CalculationItem == "P3") number = 3;
                else if (dataProps[i].CalculationItem == "P4") number = 4;
                else if (dataProps[i].CalculationItem == "P5") number = 5;

                if (1 <= number && count >= number)
                {
                    // The first operand that loads becomes the base data. Its dwell time is kept,
                    // with 1.0 used when it is under 1e-7, so the later conversion back from cps
                    // never multiplies by zero.
                    if (!active)
                    {
                        lib.SetBaseData(number);
                        active = true;
                        calcSamplingTiem = (dataList_[i] as DataQL).DwellTime();
                        if (calcSamplingTiem < 0.0000001)
                        {
                            calcSamplingTiem = 1.0;
                        }
                    }

                    length = (dataList_[i] as DataQL).GetWavelengthArray().Length;
                    double[] wavelength = new double[(dataList_[i] as DataQL).GetWavelengthArray().Length];
                    double[] intensity = new double[length];
                    (dataList_[i] as DataQL).GetWavelengthArray().CopyTo(wavelength, 0);
                    (dataList_[i] as DataQL).GetIntensityArray(WaveformType.Original, "").CopyTo(intensity, 0);
                    double samplingTime = 1;
                    // For cps each operand's counts are divided by its own dwell time; the result
                    // is multiplied by the base dwell time afterwards. Example: base 0.5 s with
                    // 100 counts gives 200 cps, and P2 at 1 s with 50 counts gives 50 cps. P1 - P2
                    // is 150 cps, and x 0.5 gives 75 counts.
                    if (calcProps.AxisUnit == "cps" && (dataList_[i] as DataQL).DwellTime() > 0.0000001)
                    {
                        samplingTime = (dataList_[i] as DataQL).DwellTime();
                    }

                    List<double> value = new List<double>();
                    List<double> iten = new List<double>();
                    for (int j = 0; j < length; j++)
                    {
                        // Arrays are cut at the first non-positive wavelength, which counts as the
                        // end of valid points. Only the points before it are handed to
                        // DataCalcLib.
                        if (wavelength[j] <= 0)
                        {
                            break;
                        }
                        value.Add(wavelength[j]);
                        intensity[j] = intensity[j] / samplingTime;
                        iten.Add(intensity[j]);
                    }
                    lib.SetData(number, value.Count, value.ToArray(), iten.ToArray());
                }
            }

            if (!active)
            {
                return false;
            }
            lib.StartCalculation();

            // GetResultData returns true when the result is invalid, which is reported as a
            // division by zero.
            bool invalidResult = lib.GetResultData(ref lencal, ref calcWavelength, ref calcIntensity);
            if (invalidResult)
            {
                ResMan.ShowMsgBox(Calvetix.XB.Epma.Properties.Resources.MessageErrorZeroDevide);
                return false;
            }
            if (calcProps.AxisUnit == "cps")
            {
                for (int i = 0; i < calcIntensity.Length; i++)
                {
                    calcIntensity[i] = calcIntensity[i] * calcSamplingTiem;
                }
            }
            // With NegativeValue set, negative result intensities are clipped to zero after the
            // unit conversion.
            if (calcProps.NegativeValue)
            {
                for (int i = 0; i < calcIntensity.Length; i++)
                {
                    if (calcIntensity[i] < 0)
                    {
                        calcIntensity[i] = 0;
                    }
                }
            }

            return true;
        }

        public override MemoryStream MakeCalcImage(int width, int height, PropsBase props)
        {
            MemoryStream stream;

            using (EnhancedMetafile clone = new EnhancedMetafile(width, height))
            {
                clone.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                clone.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                clone.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                //描画処理へ
                Draw(clone.Graphics, width, height, props as SpectralCalcProp);

                stream = clone.MemoryStream;
            }
            return stream;
        }

        //DataQLList用描画
        public void Draw(Graphics g, int width, int height, SpectralCalcProp props)
        {
            // Draws the calculation view as stacked panels, one per displayed row. A row gets a
            // panel if it is an operand (P1..P5) or carries any other non-empty calculation item,
            // which marks the result row. calculation[i] holds a 1-based panel number for operand
            // rows, 0 for the result row and -1 for hidden rows. Nothing is drawn when fewer than
            // two panels qualify.
            AppQLUserConfigProp configProp = UserService.LoadAppConfig(AnalyzerType.QL) as AppQLUserConfigProp;

            if (this.defaultFont != null)
            {
                this.defaultFont.Dispose();
            }

            int graphFontSize = (int)ConfigService.Provider.SysGlobal.GraphFontSize;
            this.defaultFont = new Font(ConfigService.Provider.SysGlobal.GraphFontName, graphFontSize == 0 ? DEFAULTFONTSIZE : graphFontSize);

            int[] calculation = new int[props.SpectrumData.Count];
            int iPrivateProfileNumber = 0;
            // Operand panels are numbered in row order, not operand number. With displayed rows P3
            // then P1, P3 is panel 1 and P1 panel 2.
            for (int i = 0; i < props.SpectrumData.Count; i++)
            {
                calculation[i] = -1;
                if (props.SpectrumData[i].DisplayItem)
                {
                    if (props.SpectrumData[i].CalculationItem == "P1")
                    {
                        calculation[i] = iPrivateProfileNumber + 1;
                    }
                    else if (props.SpectrumData[i].CalculationItem == "P2")
                    {
                        calculation[i] = iPrivateProfileNumber + 1;
                    }
                    else if (props.SpectrumData[i].CalculationItem == "P3")
                    {
                        calculation[i] = iPrivateProfileNumber + 1;
                    }
                    else if (props.SpectrumData[i].CalculationItem == "P4")
                    {
                        calculation[i] = iPrivateProfileNumber + 1;
                    }
                    else if (props.SpectrumData[i].CalculationItem == "P5")
                    {
                        calculation[i] = iPrivateProfileNumber + 1;
                    }
                    else if (string.IsNullOrEmpty(props.SpectrumData[i].CalculationItem) == false)
                    {
                        // The result row is counted as a panel but always drawn in the last panel
                        // slot.
                        calculation[i] = 0;
                    }
                    if (calculation[i] >= 0)
                    {
                        iPrivateProfileNumber++;
                    }
                }
            }
            if (iPrivateProfileNumber <= 1)
            {
                defaultFont.Dispose();
                return;
            }

            // Each panel's height is the height minus two font lines, divided by the panel count.
            // With height 600, font 15 and 3 panels: (600 - 30) / 3 = 190. Each plot is then 190 -
            // 45 = 145 high and starts at y = 30 + 190 x (n - 1). Plots start at x = 50 and are
            // width - 100 wide.
            int bigHight = (height - defaultFont.Height * 2) / iPrivateProfileNumber;
            int rightWidth = width - DISPLAYAREA;
            double dWlUnit = 1;
            // With the nm environment unit, raw wavelengths and peak positions are divided by 10
            // before drawing. ApplyChanges multiplies the stored range by the same factor.
            if (WavelengthUnit.nm == ConfigService.Provider.SysEnv.Application.WLUnit)
            {
                dWlUnit = 10;
            }
            SolidBrush backGround = new SolidBrush(configProp.QLGraphDisp.GraphOutBkgColor);
            g.FillRectangle(backGround, 0, 0, width, height);
            backGround.Dispose();

            double minWavelength = ((DataQL)this.dataList[0]).GetStartWavelength().RawValue;
            double maxWavelength = ((DataQL)this.dataList[0]).GetEndWavelength().RawValue;

            for (int i = 0; i < props.SpectrumData.Count; i++)
            {
                if (calculation[i] < 0)
                {
                    continue;
                }

                // The result row is skipped until a calculation has produced a non-empty result.
                if ((calculation[i] == 0) && (calcWavelength == null || calcWavelength.Length == 0 || calcIntensity == null || calcIntensity.Length == 0))
                {
                    continue;
                }

                float dwOriginX = 50.0f; // 50
                float dwOriginY = defaultFont.Height * 2 + bigHight * (calculation[i] - 1);
                if (calculation[i] == 0)
                {
                    dwOriginY = defaultFont.Height * 2 + bigHight * (iPrivateProfileNumber - 1);
                }
                int dwWidth = rightWidth;
                int dwHeight = bigHight - defaultFont.Height * 3;
                DrawGraphQL graphQL_limit = new DrawGraphQL();
                graphQL_limit.SetOriginWidthHeight(new PointF(dwOriginX, dwOriginY), dwWidth, dwHeight);
                graphQL_limit.SetFontSize((int)defaultFont.Size);
                double[] wavelengthFilled = null;
                double[] intensityFilled = null;
                double minimum;
                double maximum;
                double defminimum;
                double defmaximum;
                string label = string.Empty;
                string axisLable = string.Empty;
                string unitLable = string.Empty;
                Color graphColor;
                double samplingTiem = 1;
                DataQL qlData = null;
                if (calculation[i] != 0)
                {
                    // Operand row i draws dataList[i], relying on the same row-to-spectrum order
                    // as SpectralCalculation.
                    qlData = this.dataList[i] as DataQL;
                    minWavelength = qlData.GetStartWavelength().RawValue; ;
                    maxWavelength = qlData.GetEndWavelength().RawValue;
                    wavelengthFilled = new double[qlData.GetWavelengthArray().Length];
                    qlData.GetWavelengthArray().CopyTo(wavelengthFilled, 0);
                    intensityFilled = new double[qlData.GetIntensityArray(WaveformType.Original, "").Length];
                    qlData.GetIntensityArray(WaveformType.Original, "").CopyTo(intensityFilled, 0);
                    if (props.AxisUnit == "cps" && qlData.DwellTime() > 0.0000001)
                    {
                        samplingTiem = qlData.DwellTime();
                    }

                    label = props.SpectrumData[i].CalculationItem + ": " + props.SpectrumData[i].Crystal + "/CH" + props.SpectrumData[i].Channel + " " + props.SpectrumData[i].CalculationData;
                    unitLable = "(counts)";
                    if (props.AxisUnit.Equals("cps"))
                    {
                        unitLable = "(" + props.AxisUnit + ")";
                    }
                    axisLable = "(" + Wavelength.EnvironmentUnit.ToString() + ")";
                    graphColor = props.SpectrumData[i].LineColor;
                }
                else
                {
                    // The result panel takes its X range from the first spectrum, not from the
                    // result's own wavelengths.
                    qlData = this.dataList[0] as DataQL;
                    minWavelength = qlData.GetStartWavelength().RawValue;
                    maxWavelength = qlData.GetEndWavelength().RawValue;

                    wavelengthFilled = new double[calcWavelength.Length];
                    calcWavelength.CopyTo(wavelengthFilled, 0);
                    intensityFilled = new double[calcIntensity.Length];
                    calcIntensity.CopyTo(intensityFilled, 0);
                    if (props.AxisUnit == "cps")
                    {
                        samplingTiem = calcSamplingTiem;
                    }
                    label = props.SpectrumData[i].CalculationItem + ": " + props.SpectrumData[i].CalculationData;
                    unitLable = "(" + props.AxisUnit + ")";
                    axisLable = "(" + Wavelength.EnvironmentUnit.ToString() + ")";
                    graphColor = props.SpectrumData[i].LineColor;
                }

                // Only the intensity extremes are used. A positive minimum is lowered to 0, so
                // each Y axis starts at zero or below.
                GetMinMax(wavelengthFilled, intensityFilled, out minimum, out maximum, out defminimum, out defmaximum);
                if (defminimum > 0)
                {
                    defminimum = 0;
                }

                //波長単位書換え
                minWavelength /= dWlUnit;
                maxWavelength /= dWlUnit;
                for (int j = 0; j < wavelengthFilled.Length; j++)
                {
                    wavelengthFilled[j] /= dWlUnit;
                }
                graphQL_limit.SetXValuesXminXmax(wavelengthFilled, maxWavelength, minWavelength);

                //強度単位書換え
                defmaximum = defmaximum / samplingTiem;
                for (int j = 0; j < intensityFilled.Length; j++)
                {
                    intensityFilled[j] = intensityFilled[j] / samplingTiem;
                }
                graphQL_limit.SetYValuesYminYmax(intensityFilled, defminimum, defmaximum);

                graphQL_limit.SetBackgrounColor(configProp.QLGraphDisp.GraphInBkgColor);
                graphQL_limit.SetBorderColor(configProp.QLGraphDisp.AxisColor);
                graphQL_limit.SetYGridColor(configProp.QLGraphDisp.GridColor);
                graphQL_limit.SetAxisColor(configProp.QLGraphDisp.AxisColor);
                graphQL_limit.SetXGridColor(configProp.QLGraphDisp.GridColor);
                graphQL_limit.SetDataLineColor(graphColor);
                graphQL_limit.SetXValueDisplay(Required.Off);
                graphQL_limit.SetYStartValue(Required.Off);
                graphQL_limit.SetYLastValue(Required.Off);
                if (configProp.QLGraphDisp.XAxis == true)
                {
                    graphQL_limit.SetXGridLines(Required.Off);
                }
                else
                {
                    graphQL_limit.SetXGridLines(Required.On);
                }
                if (configProp.QLGraphDisp.YAxis == true)
                {
                    graphQL_limit.SetYGridLines(Required.Off);
                }
                else
                {
                    graphQL_limit.SetYGridLines(Required.On);
                }

                List<string> strArray = new List<string>();
                List<Color> clrArray = new List<Color>();

                strArray.Add(label);
                clrArray.Add(graphColor);
                graphQL_limit.SetLabel(strArray, clrArray, Alignment.NorthWest, Direction.Horizontal);

                DrawLabel graphLabelY = new DrawLabel();
                graphLabelY.SetOrigin(new PointF(dwOriginX, dwOriginY), dwWidth, dwHeight);
                strArray = new List<string>();
                clrArray = new List<Color>();
                strArray.Add(unitLable);
                clrArray.Add(configProp.QLGraphDisp.AxisColor);
                graphLabelY.SetLabel(strArray, clrArray, Alignment.NorthEast, Direction.Horizontal);

                DrawLabel graphLabelX = new DrawLabel();
                graphLabelX.SetOrigin(new PointF(dwOriginX, dwOriginY), dwWidth, dwHeight);
                strArray = new List<string>();
                clrArray = new List<Color>();
                strArray.Add(axisLable);
                clrArray.Add(configProp.QLGraphDisp.AxisColor);
                graphLabelX.SetLabel(strArray, clrArray, Alignment.SouthEast, Direction.Horizontal);

                if (calculation[i] != 0)
                {
                    QLDataProcProp qlDataProc = qlData.DataProp as QLDataProcProp;
                    // Peaks come from the spectrum's QL peak list. Unknown elements get an empty
                    // label, positions use the same unit factor and heights the same dwell-time
                    // scaling as the curve.
                    int iPkNumber = qlDataProc.QLProcess.PeakLists.Count;
                    string[] arg0 = new string[iPkNumber];
                    double[] arg1 = new double[iPkNumber];
                    double[] arg2 = new double[iPkNumber];
                    for (int iPeakListIndex = 0; iPeakListIndex < qlDataProc.QLProcess.PeakLists.Count; iPeakListIndex++)
                    {
                        if (qlDataProc.QLProcess.PeakLists[iPeakListIndex].Element == Element.Unknown)
                        {
                            arg0[iPeakListIndex] = "";
                        }
                        else
                        {
                            arg0[iPeakListIndex] = qlDataProc.QLProcess.PeakLists[iPeakListIndex].Element.ToString();
                        }
                        arg1[iPeakListIndex] = qlDataProc.QLProcess.PeakLists[iPeakListIndex].PeakWL;
                        arg1[iPeakListIndex] /= dWlUnit;
                        arg2[iPeakListIndex] = qlDataProc.QLProcess.PeakLists[iPeakListIndex].PkIntensity;
                        arg2[iPeakListIndex] = arg2[iPeakListIndex] / samplingTiem;
                    }
                    graphQL_limit.SetPeaks(arg0, arg1, arg2, Direction.Horizontal, Color.Black);
                }
                else
                {
                    // For the result row in cps mode, the Y maximum is turned back into counts and
                    // rounded by ModifyStepValue before being remembered for ApplyChanges.
                    if (props.AxisUnit == "cps")
                    {
                        defmaximum = defmaximum * samplingTiem;
                        DrawUtility.ModifyStepValue(ref defmaximum);
                    }

                    calcMaxIntensity = defmaximum;
                    // calcMinWavelength takes the value read from GetEndWavelength and
                    // calcMaxWavelength the one from GetStartWavelength, both after the unit
                    // factor. ApplyChanges writes them to WavelengthEnd and WavelengthStart
                    // respectively.
                    calcMinWavelength = maxWavelength;
                    calcMaxWavelength = minWavelength;
                }

                graphQL_limit.Draw(g, dwWidth, dwHeight);
                graphLabelY.Draw(g, dwWidth, dwHeight);
                graphLabelX.Draw(g, dwWidth, dwHeight);
            }
            defaultFont.Dispose();
        }

        //ファイルに反映
        public void ApplyChanges(int index)
        {
            // Writes the last calculation into spectrum index: raw data, full scale, start and
            // end, dwell time, an empty peak list, and smoothed data from the spectrum's own
            // smoothing settings. It then updates the first display entry of its data file with
            // the same DataName. SpectralCalculation and the calculation Draw must both have run,
            // since the full scale and range come only from the latter.
            int dWlUnit = 1;
            if (Wavelength.EnvironmentUnit == WavelengthUnit.nm)
            {
                // Undoes the divide-by-10 the calculation Draw applies for nm: a stored 0.31
                // becomes 3.1 again.
                dWlUnit = 10;
            }
            (this.dataList[index] as DataQL).CopyRawData(calcWavelength, calcIntensity);

            (((this.dataList[index] as DataQL).DataProp as QLDataProcProp).Spectrum).IntensityFS = calcMaxIntensity;
            (((this.dataList[index] as DataQL).DataProp as QLDataProcProp).Spectrum).IntensityBG = 0;
            (this.dataList[index] as DataQL).SetDwellTime(calcSamplingTiem);
            (((this.dataList[index] as DataQL).DataProp as QLDataProcProp).Spectrum).WavelengthEnd = new Wavelength(calcMinWavelength * dWlUnit, WavelengthUnit.mm);
            (((this.dataList[index] as DataQL).DataProp as QLDataProcProp).Spectrum).WavelengthStart = new Wavelength(calcMaxWavelength * dWlUnit, WavelengthUnit.mm);
            // The peak list is cleared on a copy, which is then copied back, so the old peaks no
            // longer apply to the replaced data.
            QLProcessProp process = new QLProcessProp();
            ((this.dataList[index] as DataQL).DataProp as QLDataProcProp).QLProcess.CopyTo(process);
            process.PeakLists.Clear();
            process.CopyTo(((this.dataList[index] as DataQL).DataProp as QLDataProcProp).QLProcess);
            (this.dataList[index] as DataQL).CopySmoothData(Calvetix.XB.Epma.MathLib.WaveformLib.Smoothing(process.WaveFormProcess.Degree, process.WaveFormProcess.Points, process.WaveFormProcess.Counts, calcIntensity));
            (this.dataList[index] as DataQL).MaxIntensity = calcMaxIntensity;
            (this.dataList[index] as DataQL).MinIntensity = 0;
            // Only the first display entry whose DataName equals the spectrum's is updated. Later
            // entries with the same name keep their old range.
            for (int i = 0; i < ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp.Count; i++)
            {
                if (((this.dataList[index] as DataQL).DataProp as QLDataProcProp).Spectrum.DataName == ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp[i].DataName)
                {
                    ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp[i].IntensityFS = calcMaxIntensity;
                    ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp[i].IntensityBG = 0;
                    ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp[i].WavelengthEnd = new Wavelength(calcMinWavelength * dWlUnit, WavelengthUnit.mm);
                    ((this.dataList[index] as DataQL).DataFile.DataListProp as QLDataListProp).MultiDispSettings.SpectrumDisp[i].WavelengthStart = new Wavelength(calcMaxWavelength * dWlUnit, WavelengthUnit.mm);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills operands in P1..P5 order with upper-case names, whatever their case or order in
        /// the expression. A name inside a longer token still matches, so "P12" counts as P1.
        /// </summary>
        private static void GetOperands(string expression, ref List<string> operands)
        {
            operands.Clear();
            if (expression.Contains("P1") || expression.Contains("p1"))
            {
                operands.Add("P1");
            }
            if (expression.Contains("P2") || expression.Contains("p2"))
            {
                operands.Add("P2");
            }
            if (expression.Contains("P3") || expression.Contains("p3"))
            {
                operands.Add("P3");
            }
            if (expression.Contains("P4") || expression.Contains("p4"))
            {
                operands.Add("P4");
            }
            if (expression.Contains("P5") || expression.Contains("p5"))
            {
                operands.Add("P5");
            }
        }

        /// <summary>
        /// Checks an expression by having a fresh DataCalcLib parse it. true means the library
        /// accepted it.
        /// </summary>
        public static bool CheckException(string expression)
        {
            DataCalcLib lib = new DataCalcLib(DataCalcLib.DataType.XRayProfile);
            return lib.SetExpression(expression);
        }

        /// <summary>
        /// Finds the minimum and maximum of X and of Y in one pass over the paired arrays. Maxima
        /// start at 0, so all-negative data reports a maximum of 0. Empty arrays leave the minima
        /// at double.MaxValue. intensity must be at least as long as wavelength.
        /// </summary>
        private static void GetMinMax(double[] wavelength, double[] intensity, out double dMinX, out double dMaxX, out double dMinY, out double dMaxY)
        {
            dMinX = double.MaxValue;
            dMaxX = 0;
            dMinY = double.MaxValue;
            dMaxY = 0;

            for (int i = 0; i < wavelength.Length; i++)
            {
                if (dMinX > wavelength[i])
                {
                    dMinX = wavelength[i];
                }
                if (dMaxX < wavelength[i])
                {
                    dMaxX = wavelength[i];
                }
                if (dMinY > intensity[i])
                {
                    dMinY = intensity[i];
                }
                if (dMaxY < intensity[i])
                {
                    dMaxY = intensity[i];
                }
            }
        }

        #endregion

        /// <summary>
        /// Saves the last calculation result as a new ST file. Names and directory are taken from
        /// the source path, and the file name is SectrumPath without its extension. Conditions are
        /// copied from the source QL conditions, reduced to a single position, a sequence that
        /// enables only the first spectrum's channel, and one X-ray entry for that spectrum's
        /// crystal.
        /// </summary>
        public void SaveSpectrumCalculation(SpectralCalcProp argProps)
        {
            SpectralCalcProp props = new SpectralCalcProp();
            argProps.CopyTo(props);

            SampleProp sample = new SampleProp();

            // The path needs at least four parts. For "C:\base\G\S\Sub\f.dat" the group is G, the
            // sample S, the subset Sub, and the directory built below is "C:\base".
            string[] fileStringTemp = this.dataList[0].DataFile.FilePath.Split('\\');
            sample.GroupName = fileStringTemp[fileStringTemp.Length - 4];
            sample.SampleName = fileStringTemp[fileStringTemp.Length - 3];
            sample.SubsetName = fileStringTemp[fileStringTemp.Length - 2];
            sample.SampleComment = this.dataList[0].DataFile.Props.Comment;
            sample.Analyzer = UserService.Provider.CurrentUser.Name;
            // SectrumPath must contain a dot, since LastIndexOf('.') gives the end of the name.
            sample.FileName = props.SectrumPath.Substring(0, props.SectrumPath.LastIndexOf('.'));
            sample.TimeStamp = DataFileNameTimeStamp.None;
            #region ST ファイル名

            string spDir = string.Empty;

            for (int i = 0; i < fileStringTemp.Length - 4; i++)
            {
                if (spDir != string.Empty)
                {
                    spDir = spDir + "\\" + fileStringTemp[i];
                }
                else
                {
                    spDir = fileStringTemp[i];
                }
            }

            #endregion

            #region QL->SPでの XRays作成

            CondSTProp condSTProp = new CondSTProp();
            CondQLProp condQLProp = (this.dataList[0].DataFile.Condition as CondQLProp);

            CondQLProp condQLProp2 = new CondQLProp();
            condQLProp.CopyTo(condQLProp2);


            condSTProp.AutoSequence = condQLProp2.AutoSequence;
            condSTProp.Beam = condQLProp2.Beam;
            condSTProp.BeamMonitor = condQLProp2.BeamMonitor;
            condSTProp.FileProperty = condQLProp2.FileProperty;
            condSTProp.GetPositionImage = condQLProp2.GetPositionImage;
            condSTProp.ManualPosition = condQLProp2.ManualPosition;
            condSTProp.PositionCondition = condQLProp2.PositionCondition;
            // Only the first measurement position of the source conditions is carried over.
            condSTProp.Positions.Add(condQLProp2.Positions[0]);

            CondMeasureSeqProp measureSeqProp = new CondMeasureSeqProp();

            // Items 0..4 stand for channels 1..5. The first spectrum's channel gets 0 and the
            // others -1; for channel 3, item 2 is 0.
            for (int j = 0; j < 5; j++)
            {
                if (j == this.dataList[0].Channel - 1)
                {
                    measureSeqProp[(CondMeasureSeqProp.Item)j] = 0;
                }
                else
                {
                    measureSeqProp[(CondMeasureSeqProp.Item)j] = -1;
                }
            }
            condSTProp.Sequences.Add(measureSeqProp);

            condSTProp.StopAtPositions = condQLProp2.StopAtPositions;

            CondQLCrystalProp crystal = (this.dataList[0] as DataQL).GetCrystal();
            XRayProp xrayProp = new XRayProp();
            xrayProp.Channel = this.dataList[0].Channel;
            // The search range's maximum comes from the crystal's start wavelength and its minimum
            // from the end wavelength, the same ordering the display code assumes.
            xrayProp.PKSearchWLMax = new Wavelength(crystal.StartWL.RawValue, WavelengthUnit.mm);
            xrayProp.PKSearchWLMin = new Wavelength(crystal.EndWL.RawValue, WavelengthUnit.mm);
            xrayProp.PKSearchUDefPitch = crystal.PitchWL;
            xrayProp.PKSearchUDefDwell = crystal.Integral;
            xrayProp.CrystalName = crystal.Name;
            xrayProp.CrystalDir = crystal.Dir;
            xrayProp.CrystalType = crystal.Type;
            xrayProp.PeakSearchType = PeakSearchType.Off;
            condSTProp.XRays.Add(xrayProp);

            #endregion

            // CreateST writes the file from the calculated arrays. The returned stream is closed
            // straight away, since only the file is needed.
            FileStream data = MeasureSimulate.CreateST(sample, condSTProp, calcWavelength, calcIntensity, spDir);
            data.Close();

        }
    }
}
