/*
 * Describes a user account with one string item, Name, kept by PropsBase under its Item enum
 * member; UserService creates one for the session with Name set from Environment.UserName.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// A user account
    /// </summary>
    [PropsClass]
    public class UserProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public UserProp()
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
            Name,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Account name
        /// </summary>
        public string Name
        {
            // The cast must match the string type declared for Name.
            get { return (string)base[Item.Name]; }
            set { base[Item.Name] = value; }
        }
        #endregion
    }
}
