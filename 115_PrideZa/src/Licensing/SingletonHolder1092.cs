using System.Net.Http;

namespace Licensing
{
	/// <summary>
	/// Disposes a request's body.
	/// </summary>
	internal static class SingletonHolder1092
	{
		internal static void Execute(HttpContent content)
		{
			content.Dispose();
		}
	}
}
