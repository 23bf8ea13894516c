using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Properties;
using System;

namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Provides methods to parse url with properties to method arguments.
    /// </summary>
    public class PropertyParser
    {
        /// <summary>
        /// Parses a universally unique identifier (UUID) from the given string.
        /// </summary>
        /// <param name="guidStr">string representation of guid to parse</param>
        /// <returns>Guid represented by guidStr</returns>
        public static Guid ParseUuid(string guidStr)
        {
            try
            {
                // Null or empty input yields Guid.Empty rather than an error, so a missing
                // identifier is not rejected here.
                if (string.IsNullOrEmpty(guidStr))
                {
                    return Guid.Empty;
                }
                return Guid.Parse(guidStr);
            }
            catch (Exception)
            {
                // Any parse failure becomes a 404 response naming the bad value, so the caller
                // sees the resource as not found.
                throw new WebServiceRequestException(404, Resources.E_INVALID_UUID_PROPERTY, guidStr);
            }
        }
    }
}
