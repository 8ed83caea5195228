/*
 * Exposes one token in two string forms, its plain text value and an anonymized value.
 */
namespace PrideZa.License.Tools
{
	public interface IAnonymizableToken
	{
		string PlainTextValue { get; }

		string AnonymizedValue { get; }
	}
}
