using NationalInstruments.TDM.Processing.Utils.Utils;
using System;
using System.Text;
using System.Diagnostics;

namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	/// <summary>
	/// This exception may be used throughout of the agent implementation in order to give the user more information about the exception
	/// </summary>
	public class ProcessingException : Exception
	{
		public Guid ErrorGuid {get; private set;}
		public string CallingMethod {get; private set;}
		public string Category { get; private set; }
		public string Name { get; private set; }
		public string Info { get { return this.Message; } }
		public string DebugInfo { get; private set; }
		public string InnerExceptionMessage { get; set; }

		/// <param name="category">This category should be set with the JSON.NET property name used in JSON schema</param>
		public ProcessingException(string category, string name, string info, Exception ex = null)
			: base(info)
		{
			Category = category;
			Name = name;
			// Frame 1 is the method that constructed the exception; a derived constructor counts
			// as that frame, so subclasses record their own constructor name.
			CallingMethod = new StackTrace().GetFrame(1).GetMethod().Name;
			DebugInfo = null;
			ErrorGuid = Guid.NewGuid();
			if (ex != null)
			{
				// The inner exception is summarized into DebugInfo but not passed to the base
				// class, so InnerException stays null.
				AddDebugInformation(ex);
			}
		}

		/// <summary>
		/// Builds a comma-separated record: tag, UTC time, message, source, stack trace, type and
		/// the full inner exception text; calling it again replaces the earlier DebugInfo.
		/// </summary>
		public void AddDebugInformation (Exception intEx)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("InternalException");
			sb.Append(",");
			sb.Append(TimeConverter.ToString(DateTime.UtcNow));
			sb.Append(",");
			if (intEx != null)
			{
				sb.Append(intEx.Message);
				sb.Append(",");
				sb.Append(intEx.Source);
				sb.Append(",");
				sb.Append(intEx.StackTrace);
				sb.Append(",");
				sb.Append(intEx.GetType().ToString());
				sb.Append(",");
				if (intEx.InnerException!= null)
				{
					sb.Append(intEx.InnerException.ToString());
					// Stored so GetCustomerFriendlyDisplayMessage can prefer this message over the
					// outer one.
					InnerExceptionMessage = intEx.InnerException.Message;
				}
			}

			DebugInfo = sb.ToString();
		}

		public string ToJson()
		{
			ErrorText error = new ErrorText();
			error.ErrorGuid = ErrorGuid.ToString();
			// Null fields become "N/A" so every JSON key always carries a string.
			error.Name = Name?? "N/A";
			error.Category = Category ?? "N/A";
			error.Info = GetCustomerFriendlyDisplayMessage();
			error.CallingMethod = CallingMethod ?? "N/A";
			error.DebugInfo = DebugInfo ?? "N/A";

			return TdmJsonConverter.SerializeObject(error);
		}

		/// <summary>
		/// In order to be user friendly we are giving preference to InnerExceptionMessage when the option is available
		/// </summary>
		public string GetCustomerFriendlyDisplayMessage()
		{
			if (!string.IsNullOrEmpty(this.InnerExceptionMessage))
			{
				return this.InnerExceptionMessage;
			}
			if (!string.IsNullOrEmpty(this.Message))
			{
				return this.Message;
			}

			return "N/A";
		}
	}
}
