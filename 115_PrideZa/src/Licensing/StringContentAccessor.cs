using System.Net.Http;
using System.Net.Http.Headers;

namespace Licensing
{
	/// <summary>
	/// Reads a text body's headers (none for a body that is no text).
	/// </summary>
	internal static class StringContentAccessor
	{
		internal static HttpContentHeaders Execute(StringContent content)
		{
			return content?.Headers;
		}
	}
}
