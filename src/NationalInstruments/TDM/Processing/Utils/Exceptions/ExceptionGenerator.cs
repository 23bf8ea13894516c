/*
 * Turns a failed lookup into a ProcessingException whose message is a resource text formatted with
 * the missing JSON property name.
 */
using NationalInstruments.TDM.Processing.Utils.Properties;


namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	public static class ExceptionGenerator
	{
		public static void DictionaryGetValue(bool DictinatryTryGetValueOutput, string category, string jsonProperty)
		{
			// Throws only when the passed flag is false; true returns without effect.
			if (!DictinatryTryGetValueOutput)
			{
				throw new ProcessingException(category,"", string.Format(Resources.E_RESOURCE_NOT_FOUND,jsonProperty));
			}
		}
		
	}
}
