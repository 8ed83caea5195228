/*
 * Turns a code type into display text, replacing one specific numeric value with a fixed label.
 */
namespace App.Singletons
{
	internal static class CountryCodeProvider
	{
		public static string FormatCodeType(SyneLin.WsLibCssService.CodeType codeType)
		{
			if ((int)codeType == 5)
			{
				return "Default code";
			}
			return codeType.ToString();
		}
	}
}
