using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using System;

namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Class to create the error json string to encapsulate the HTTP status code and exception message
    /// </summary>
    public class ErrorJson
    {
        /// <summary>
        /// Parameterless constructor used for deserialization
        /// </summary>
        [JsonConstructor]
        public ErrorJson()
        {
        }

        /// <summary>
        /// Constructor used to init all necessary properties
        /// </summary>
        public ErrorJson(int statusCode, string message)
        {
            HttpStatus = statusCode;
            Message = message;
        }

        /// <summary>
        /// HTTP Status code.
        /// </summary>
        [JsonProperty("httpstatus")]
        public int HttpStatus { get; set; }

        /// <summary>
        /// Property containing the response message.
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Serialize this instance to a json string
        /// </summary>
        public string ToJson()
        {
            // Output key names come from the JsonProperty attributes, "httpstatus" and "message",
            // so renaming them changes what clients read.
            return TdmJsonConverter.SerializeObject(this);
        }

        /// <summary>
        /// Create error json string
        /// </summary>
        /// <param name="statusCode">Status code</param>
        /// <param name="message">Exception message</param>
        /// <param name="errorJson">[out] Json encoded error string</param>
        public static void CreateErrorJson(int statusCode, string message, out string errorJson)
        {
            // A null message is passed on as is; how it appears in the JSON depends on
            // TdmJsonConverter.
            ErrorJson errorJsonObj = new ErrorJson()
            {
                HttpStatus = statusCode,
                Message = message
            };
            errorJson = errorJsonObj.ToJson();
        }

        /// <summary>
        /// Create error json string
        /// </summary>
        /// <param name="statusCode">Status code</param>
        /// <param name="message">Exception message</param>
        /// <param name="errorGuid">Error id</param>
        /// <param name="errorJson">[out] Json encoded error string</param>
        public static void CreateErrorJson(int statusCode, string message, Guid errorGuid, out string errorJson)
        {
            // errorGuid is accepted but not written into the JSON; the output matches the overload
            // without it.
            ErrorJson errorJsonObj = new ErrorJson()
            {
                HttpStatus = statusCode,
                Message = message
            };
            errorJson = errorJsonObj.ToJson();
        }

        /// <summary>
        /// Creates a json encoded error string based on the given exception
        /// </summary>
        /// <param name="ex">Unhandled exception to create the json string for</param>
        /// <param name="statusCode">[out] HTTP status code</param>
        /// <param name="errorJson">[out] Json encoded error string</param>
        public static void CreateErrorJsonFromException(Exception ex, out int statusCode, out string errorJson)
        {
            // Order matters: request errors are checked first so they keep their own status; any
            // subclass of WebServiceRequestException also matches here, and a null ex throws
            // before any branch.
            if (typeof(WebServiceRequestException).IsAssignableFrom(ex.GetType()))
            {
                WebServiceRequestException requestEx = (WebServiceRequestException)ex;
                // Status is copied from the exception as is, with no range check, so a non-HTTP
                // value reaches the caller unchanged.
                statusCode = requestEx.Status;
                CreateErrorJson(statusCode, requestEx.Message, requestEx.ErrorGuid, out errorJson);
                return;
            }

            // Client processing errors report 500 but pass their message through unchanged,
            // without the prefix used below.
            if (typeof(ProcessingClientException).IsAssignableFrom(ex.GetType()))
            {
                // Evaluates to 500.
                statusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                CreateErrorJson(statusCode, ex.Message, out errorJson);
                return;
            }

            statusCode = (int)System.Net.HttpStatusCode.InternalServerError;
            // Other exceptions are wrapped with an "Unexpected error" prefix, and the message text
            // carries a newline before "Details".
            CreateErrorJson(statusCode, string.Format("Unexpected error \nDetails: {0}", ex.Message), out errorJson);
        }
    }
}
