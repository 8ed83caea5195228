/*
 * Masks a token's anonymized value for display: seven question marks, then the last six characters
 * when the value is longer than six, and an empty string when it is null.
 */
namespace PrideZa.License.Tools
{
    public static class IAnonymizableTokenExtension
    {

        public static string GetAnonymizedValue(this IAnonymizableToken anonymizableToken)
        {
            var tokenValue = anonymizableToken.AnonymizedValue;
            if (tokenValue != null)
            {
                string maskeInsert = $"{new string('?', 7)}";
                if (tokenValue.Length > 6)
                {          
                    // For a 10-character value, Substring(4) keeps the last six characters.
                    return $"{maskeInsert}{tokenValue.Substring(tokenValue.Length - 6)}";
                }     
                else
                {
                    return maskeInsert;          
                }
            }
            return "";
        }

    }
}
