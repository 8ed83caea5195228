using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's ConfirmDestroyCode2 call hands to ConfirmDestroyCode2CompletedEventHandler when it ends.
	/// </summary>
	public class ConfirmDestroyCode2CompletedEventArgs : AsyncCompletedEventArgs
	{
		public ConfirmDestroyCode2CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
