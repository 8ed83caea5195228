using System;

namespace SyneLin.Services
{
	/// <summary>
	/// The state that a check service opened by a host has reported (IIdeaServiceClient.IdeaServiceEvent).
	/// </summary>
	public class IdeaServiceEventArgs : EventArgs
	{
		public IIdeaServiceState State { get; set; }
	}
}
