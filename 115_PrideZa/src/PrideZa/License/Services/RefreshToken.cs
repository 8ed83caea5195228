/*
 * Holds a refresh token's plain text and a derived value for logging.
 */
using Newtonsoft.Json;

namespace PrideZa.License.Services
{
	public class RefreshToken : TokenBase
	{
		public string PlainTextValue { get; set; }
		public string AnonymizedValue => this.ReplaceHashWith(PlainTextValue);
	}
}
