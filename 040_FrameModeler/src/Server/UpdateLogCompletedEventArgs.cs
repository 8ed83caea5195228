using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's UpdateLog call hands to UpdateLogCompletedEventHandler when it ends.
	/// </summary>
	public class UpdateLogCompletedEventArgs : AsyncCompletedEventArgs
	{
		public UpdateLogCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
