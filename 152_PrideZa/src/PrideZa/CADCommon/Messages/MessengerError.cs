using SyneLin.OpenModel.Message;

namespace PrideZa.CADCommon.Messages
{
	/// <summary>
	/// The errors that the CAD links report to the connection application in the open model's
	/// messages; a value is sent as the <see cref="MessageNumber"/> it is cast to.
	/// </summary>
	public enum MessengerError
	{
		/// <summary>
		/// An exception stopped the link's work; the message carries its text.
		/// </summary>
		MSGERR_EXCEPTION = MessageNumber.GenericError,
	}
}
