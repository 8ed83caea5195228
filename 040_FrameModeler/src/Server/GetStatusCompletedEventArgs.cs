using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's GetStatus call hands to GetStatusCompletedEventHandler when it ends.
	/// </summary>
	public class GetStatusCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetStatusCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
