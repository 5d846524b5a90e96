using System;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// The current user and the user's application settings
    /// </summary>
    public class UserService : ServiceBase<UserService>
    {
        #region Fields
        private readonly AppQLUserConfigProp qlConfig = ConfigService.LoadSettings<AppQLUserConfigProp>("AppQLUserConfig.xml");
        private readonly UserProp currentUser = new UserProp { Name = Environment.UserName };
        #endregion

        #region Properties
        /// <summary>
        /// The user of this session
        /// </summary>
        public UserProp CurrentUser
        {
            get { return currentUser; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The user's settings of the analyzer
        /// </summary>
        public static PropsBase LoadAppConfig(AnalyzerType type)
        {
            return Provider.qlConfig;
        }
        #endregion
    }
}
