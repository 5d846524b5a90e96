using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// The system settings: units, graph font, options, the crystals of each channel and the
    /// application settings, read from the settings files beside the library
    /// </summary>
    public class ConfigService : ServiceBase<ConfigService>
    {
        #region Fields
        private readonly SystemConfigProp config = LoadSettings<SystemConfigProp>("SystemConfig.xml");
        private readonly AppQLConfigProp qlConfig = LoadSettings<AppQLConfigProp>("AppQLConfig.xml");
        private readonly Dictionary<int, Dictionary<CrystalDir, CrystalConstProp>> channelCrystals = new Dictionary<int, Dictionary<CrystalDir, CrystalConstProp>>();
        private readonly Dictionary<CrystalType, CrystalProp> crystals = new Dictionary<CrystalType, CrystalProp>();
        #endregion

        #region Constructor
        /// <summary>
        /// Reads the settings
        /// </summary>
        public ConfigService()
        {
            foreach (CrystalProp crystal in config.Crystals)
            {
                if (!channelCrystals.ContainsKey(crystal.Channel))
                {
                    channelCrystals[crystal.Channel] = new Dictionary<CrystalDir, CrystalConstProp>();
                }
                channelCrystals[crystal.Channel][crystal.Dir] = crystal.CrystalConst;
                if (!crystals.ContainsKey(crystal.Type))
                {
                    crystals[crystal.Type] = crystal;
                }
            }
            Wavelength.EnvironmentUnit = SysEnv.Application.WLUnit;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Environment settings
        /// </summary>
        public SysEnvProp SysEnv
        {
            get { return config.SysEnv; }
        }

        /// <summary>
        /// Global settings
        /// </summary>
        public SysGlobalProp SysGlobal
        {
            get { return config.SysGlobal; }
        }

        /// <summary>
        /// Constants of the crystal at each channel and position
        /// </summary>
        public Dictionary<int, Dictionary<CrystalDir, CrystalConstProp>> ChannelCrystals
        {
            get { return channelCrystals; }
        }

        /// <summary>
        /// The first crystal of each type
        /// </summary>
        public Dictionary<CrystalType, CrystalProp> Crystals
        {
            get { return crystals; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The application settings of the analyzer
        /// </summary>
        public static PropsBase GetAnalyzerConfig(AnalyzerType type)
        {
            return Provider.qlConfig;
        }

        /// <summary>
        /// The standard intensity [cps/nA] of the X-ray line at the peak wavelength: among the entries of the line
        /// at the accelerating voltage nearest to the one given, interpolated linearly in wavelength (the end
        /// entries beyond the table); 0 when the table has no entry of the line
        /// </summary>
        public double GetStandardIntensity(PropsList<StdIntensityProp> stdIntensities, double accVoltage, XRayType xrayType, Wavelength peakWL)
        {
            List<StdIntensityProp> line = stdIntensities.Where(entry => entry.XRayType == xrayType).ToList();
            if (line.Count == 0)
            {
                return 0.0;
            }
            double voltage = line.OrderBy(entry => Math.Abs(entry.AccVoltage - accVoltage)).First().AccVoltage;
            List<StdIntensityProp> points = line.Where(entry => entry.AccVoltage == voltage).OrderBy(entry => entry.PeakWL).ToList();
            double wavelength = peakWL.RawValue;
            int upper = points.FindIndex(entry => entry.PeakWL >= wavelength);
            if (upper <= 0)
            {
                return upper == 0 ? points[0].Intensity : points[points.Count - 1].Intensity;
            }
            StdIntensityProp low = points[upper - 1];
            StdIntensityProp high = points[upper];
            return low.Intensity + (high.Intensity - low.Intensity) * (wavelength - low.PeakWL) / (high.PeakWL - low.PeakWL);
        }

        /// <summary>
        /// Path of a file of the library's Settings folder
        /// </summary>
        internal static string SettingsPath(string fileName)
        {
            string folder = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            return Path.Combine(folder, "Settings", fileName);
        }

        /// <summary>
        /// Reads a settings file of the library's Settings folder
        /// </summary>
        internal static T LoadSettings<T>(string fileName) where T : PropsBase, new()
        {
            T settings = new T();
            settings.Load(SettingsPath(fileName));
            return settings;
        }
        #endregion
    }
}
