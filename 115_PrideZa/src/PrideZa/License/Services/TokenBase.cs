/*
 * Token base with a helper that masks values for display.
 */
namespace PrideZa.License.Services
{
    public class TokenBase
    {
        public TokenBase()
        {
        }

        protected string GetAnonymizedValue(string plainTextValue)
        {  
            if (plainTextValue != null)
            {
                // Keeps the last six characters: "abcdefghij" becomes "...efghij"; six or fewer
                // give just "...".
                if (plainTextValue.Length > 6)
                { 
                    return "..." + plainTextValue.Substring(plainTextValue.Length - 6);
                }
                return "...";
            }

            // Null gives an empty string.
            return "";
        }   
    }
}
