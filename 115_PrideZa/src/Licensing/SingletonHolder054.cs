using System.Net.Http.Headers;

namespace Licensing
{
	/// <summary>
	/// Reads the content type of a body's headers.
	/// </summary>
	internal static class SingletonHolder054
	{
		internal static MediaTypeHeaderValue Execute(HttpContentHeaders headers)
		{
			return headers?.ContentType;
		}
	}
}
