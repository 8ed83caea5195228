using System;
using SyneLin.MprlModel;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The material and profile library service as a client calls it, in the Begin/End pattern:
	/// the element of a table found by its name.
	/// </summary>
	public interface IMprlSimpleService
	{
		IAsyncResult BeginGetElement(string elementName, Guid mprlTableId, IMprlFilter filter, AsyncCallback callback, object state);

		IMprlElement EndGetElement(IAsyncResult result);
	}
}
