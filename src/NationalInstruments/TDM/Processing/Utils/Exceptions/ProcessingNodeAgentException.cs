using System;

namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	/// <summary>
	/// This exception may be used throughout of the agent implementation to propagate
	/// agent related exceptions
	/// </summary>
	public class ProcessingNodeAgentException : ProcessingException
	{
		/// <summary>
		/// Caller-supplied code kept alongside the base exception data; Category is always
		/// "NodeAgent".
		/// </summary>
		public int Code { get; }
		public ProcessingNodeAgentException(string message, int code, Exception ex = null)
			: base("NodeAgent", "", message, ex)
		{
			Code = code;
		}
	}
}
