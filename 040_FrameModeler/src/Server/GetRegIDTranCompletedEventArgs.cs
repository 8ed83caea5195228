using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's GetRegIDTran call hands to GetRegIDTranCompletedEventHandler when it ends.
	/// </summary>
	public class GetRegIDTranCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetRegIDTranCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
