using System.ServiceModel;

namespace SyneLin.Services
{
	/// <summary>
	/// What a check service reports to the host that opened it.
	/// </summary>
	public interface IIdeaServiceCallback
	{
		[OperationContract(IsOneWay = true)]
		void OnServiceStateChanged(ServiceState state);

		[OperationContract(IsOneWay = true)]
		void ExceptionMessage(string function, string message);
	}
}
