namespace Calvetix.XB.Epma.Base
{
    /// <summary>
    /// Base of the application services: one instance per service type.
    /// </summary>
    /// <typeparam name="T">the service class itself</typeparam>
    public class ServiceBase<T> where T : ServiceBase<T>, new()
    {
        #region Fields
        private static T provider;
        private static readonly object syncRoot = new object();
        #endregion

        #region Properties
        /// <summary>
        /// The service instance, created on first use
        /// </summary>
        public static T Provider
        {
            get
            {
                lock (syncRoot)
                {
                    if (provider == null)
                    {
                        provider = new T();
                    }
                    return provider;
                }
            }
        }
        #endregion
    }
}
