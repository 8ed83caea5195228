using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's ConfirmDestroyCode call hands to ConfirmDestroyCodeCompletedEventHandler when it ends.
	/// </summary>
	public class ConfirmDestroyCodeCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ConfirmDestroyCodeCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
