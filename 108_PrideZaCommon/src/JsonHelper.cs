using Newtonsoft.Json;

namespace PrideZa.Common;

/// <summary>
/// An object as JSON text, for logs and error details.
/// </summary>
public static class JsonHelper
{
	public static string ToJson(object value)
	{
		return JsonConvert.SerializeObject(value);
	}
}
