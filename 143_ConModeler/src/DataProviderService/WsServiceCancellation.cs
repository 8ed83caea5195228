/*
 * Turns a callback's cancellation event into a CancellationToken: the constructor subscribes
 * OnCancel, which cancels the owned source, and Dispose unsubscribes before disposing that source.
 */
using SyneLin.Common;
using System;
using System.Threading;

namespace ConModeler.DataProviderService
{
	public class WsServiceCancellation : IDisposable
	{
		private readonly CancellationTokenSource cancellationTokenSource;

		private IWsCallback WsCallback { get; set; }

		public WsServiceCancellation(IWsCallback callback)
		{
			WsCallback = callback;
			cancellationTokenSource = new CancellationTokenSource();
			WsCallback.CancellationEvent += OnCancel;
		}

		public void OnCancel(object sender, EventArgs e)
		{
			cancellationTokenSource.Cancel();
		}

		public CancellationToken GetCancellationToken()
		{
			return cancellationTokenSource.Token;
		}

		#region IDisposable Support

		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls no-ops.
			if (!disposedValue)
			{
				if (disposing)
				{
					// Unsubscribing first keeps a later event from calling Cancel on an already
					// disposed source.
					WsCallback.CancellationEvent -= OnCancel;
					cancellationTokenSource.Dispose();
				}
				disposedValue = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
