using System;

namespace SyneLin.Common
{
	/// <summary>
	/// The name 051's ProjectService ends the opening of a project on the service by: the end of the
	/// service's opening, with the project's data it gives.
	/// </summary>
	public static class WsServiceNames
	{
		public static byte[] EndOpenProject(this IWsService service, IAsyncResult result) => service.EndOpenService(result);
	}
}
