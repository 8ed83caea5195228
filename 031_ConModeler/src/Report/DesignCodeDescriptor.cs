/*
 * Builds a display name for a design code from its code name, adding an AISC edition suffix for
 * American codes.
 */
using GALVENO;
using CI.Common;
using SyneLin.Connections.Components.DesignCodes;
using SyneLin.WsLibCssService;

namespace ConModeler.Report
{
	public static class DesignCodeDescriptor
	{
		/// <summary>
		/// The 360 and 341 variants of one edition share the same 360 suffix, and other subcodes
		/// add nothing. The CountryCode overload passes no subcode, so it gets the default value's
		/// result.
		/// </summary>
		public static string GetDesignCodeName(CodeType designCode, AmericanSubcode americanSubcode = default(AmericanSubcode))
		{
			string result = CountryCodeExtensions.GetCodeName(designCode);
			if (designCode == CodeType.America)
			{
				switch (americanSubcode)
				{
					case AmericanSubcode.AISC_360_16:
					case AmericanSubcode.AISC_341_16:
						result += " 360-16";
						break;
					case AmericanSubcode.AISC_360_10:
					case AmericanSubcode.AISC_341_10:
						result += " 360-10";
						break;
				}
			}

			return result;
		}

		public static string GetDesignCodeName(CountryCode designCode)
		{
			return GetDesignCodeName(designCode.GetCodeType());
		}
	}
}
