using System.Net.Http;
using System.Text;

namespace Licensing
{
	/// <summary>
	/// Makes a request's text body with its encoding and media type.
	/// </summary>
	internal static class InstanceHolder62
	{
		internal static HttpContent Invoke(string content, Encoding encoding, string mediaType)
		{
			return new StringContent(content, encoding, mediaType);
		}
	}
}
