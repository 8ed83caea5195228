using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's GetStatus2 call hands to GetStatus2CompletedEventHandler when it ends.
	/// </summary>
	public class GetStatus2CompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetStatus2CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
