using System;
using System.Runtime.ExceptionServices;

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
			IAsyncResult result = myService.BeginGetElement(elementName, mprlTableId, filter, (r) =>
			{
				// Runs on completion; EndGetElement takes the IAsyncResult handed to this
				// callback, following the Begin/End asynchronous pattern.
				mprlElement = myService.EndGetElement(r);

			}, null);
			return mprlElement;
		}
	}
}
