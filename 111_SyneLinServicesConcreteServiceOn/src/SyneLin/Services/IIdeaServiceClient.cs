using System;

namespace SyneLin.Services
{
	/// <summary>
	/// The host's side of a check service: it opens the host's project in the service and tells
	/// the state that the service reports (null until it has reported one).
	/// </summary>
	public interface IIdeaServiceClient
	{
		IIdeaServiceState ServiceState { get; }

		event EventHandler<IdeaServiceEventArgs> IdeaServiceEvent;

		void OpenProject();
	}
}
