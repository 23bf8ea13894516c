/*
 * Reports client errors as ProcessingException with category Client and an empty name.
 */
namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	public class ProcessingClientException : ProcessingException
	{
		public ProcessingClientException(string message): base("Client", "", message)
		{
		}
	}
}
