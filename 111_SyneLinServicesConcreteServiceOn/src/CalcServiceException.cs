using System;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// A calculation of the concrete service that can't be made from the data it was given.
	/// </summary>
	[Serializable]
	public class CalcServiceException : Exception
	{
		public CalcServiceException(string message)
			: base(message)
		{
		}
	}
}
