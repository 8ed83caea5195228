using System.Net.Http.Headers;

namespace Licensing
{
	/// <summary>
	/// Reads the media type of a content type.
	/// </summary>
	internal static class ContentBufferReader
	{
		internal static string Execute(MediaTypeHeaderValue contentType)
		{
			return contentType?.MediaType;
		}
	}
}
