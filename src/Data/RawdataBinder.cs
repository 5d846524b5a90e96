using System;
using System.Runtime.Serialization;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Lets a spectrum's raw-data file be read back only as the raw data that DataQL saves (its fields are
    /// arrays of double and a double); any other type named in the file stops the reading.
    /// </summary>
    internal sealed class RawdataBinder : SerializationBinder
    {
        #region Methods
        /// <summary>
        /// The raw-data type for its own name; a SerializationException for any other
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only the full type name is compared, and the assembly name is not checked.
            if (typeName == typeof(DataQL.Rawdata).FullName)
            {
                return typeof(DataQL.Rawdata);
            }
            throw new SerializationException(typeName + " is not spectrum raw data");
        }
        #endregion
    }
}
