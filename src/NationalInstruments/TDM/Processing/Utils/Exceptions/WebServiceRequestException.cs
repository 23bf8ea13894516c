/*
 * Carries an HTTP-style status code and a message, with a new ErrorGuid for each instance so one
 * failure can be told apart from another. The HttpStatusCode overloads cast to int and chain to
 * the int forms; the overloads with extra values build the message with string.Format.
 */
using System;
using System.Net;

namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	public class WebServiceRequestException : Exception
	{
		public Guid ErrorGuid
		{
			get;
			private set;
		}
		public int Status
		{
			get;
			private set;
		}

		public WebServiceRequestException(int status, string message)
			: base(message)
		{
			ErrorGuid = Guid.NewGuid();
			Status = status;
		}

		public WebServiceRequestException(HttpStatusCode status, string message)
			: this((int)status, message)
		{
		}

		/// <summary>
		/// The id only fills the message placeholder; ErrorGuid is still a new Guid and not id. For
		/// example, "Item {0} not found" gets the id's Guid text in place of {0}.
		/// </summary>
		public WebServiceRequestException(int status, string formatedMessage, Guid id)
			: base(string.Format(formatedMessage, id))
		{
			ErrorGuid = Guid.NewGuid();
			Status = status;
		}

		public WebServiceRequestException(HttpStatusCode status, string formatedMessage, Guid id) 
			: this((int)status, formatedMessage, id)
		{
		}

		/// <summary>
		/// string.Format throws FormatException if formatedMessage uses a placeholder beyond those
		/// supplied, such as {1} with one value.
		/// </summary>
		public WebServiceRequestException(int status, string formatedMessage, string val)
			: base(string.Format(formatedMessage, val))
		{
			ErrorGuid = Guid.NewGuid();
			Status = status;
		}

		public WebServiceRequestException(int status, string formatedMessage, string val1, string val2)
			: base(string.Format(formatedMessage, val1, val2))
		{
			ErrorGuid = Guid.NewGuid();
			Status = status;
		}

		public WebServiceRequestException(int status, string formatedMessage, long val)
			: base(string.Format(formatedMessage, val))
		{
			ErrorGuid = Guid.NewGuid();
			Status = status;
		}
	}
}
