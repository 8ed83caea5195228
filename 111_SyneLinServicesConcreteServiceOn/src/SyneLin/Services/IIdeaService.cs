using System;
using System.ServiceModel;

namespace SyneLin.Services
{
	/// <summary>
	/// A check service that a host program opens on one of its projects; it reports its state back
	/// through the callback.
	/// </summary>
	[ServiceContract(CallbackContract = typeof(IIdeaServiceCallback), SessionMode = SessionMode.Required)]
	[ServiceKnownType(typeof(IdeaServiceState))]
	public interface IIdeaService
	{
		[OperationContract(AsyncPattern = true)]
		IAsyncResult BeginOpenProject(string projectId, AsyncCallback callback, object asyncState);

		IIdeaServiceState EndOpenProject(IAsyncResult result);
	}
}
