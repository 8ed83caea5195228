/*
 * Turns the asynchronous Begin/End service call into a blocking GetMprlElement. The callback
 * stores either the element or the captured exception, then signals an event that the calling
 * thread waits on.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace SyneLin.WsLibCssService.MprlSimple
{
	public class MprlServiceAdapter: MPRL.IGetMprlElement
	{
		private IMprlSimpleService myService;

		public MprlServiceAdapter(IMprlSimpleService service)
		{
			myService = service;
		}

		public MprlModel.IMprlElement GetMprlElement(string elementName, Guid mprlTableId, MprlModel.IMprlFilter filter, string[] nameConversionTable = null)
		{
			MprlModel.IMprlElement mprlElement = null;
			ExceptionDispatchInfo error = null;
			ManualResetEventSlim done = new ManualResetEventSlim(false);
			IAsyncResult result = myService.BeginGetElement(elementName, mprlTableId, filter, (r) =>
			{
				try
				{
					mprlElement = myService.EndGetElement(r);
				}
				catch (Exception ex)
				{
					error = ExceptionDispatchInfo.Capture(ex);
				}
				finally
				{
					done.Set();
				}

			}, null);
			// This blocks until the callback has run, and any captured error is rethrown here with
			// its original stack trace.
			done.Wait();
			if (error != null)
				error.Throw();
			return mprlElement;
		}
	}
}
