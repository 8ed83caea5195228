using System;
using SyneLin.WsLibCssService;

namespace GALVENO
{
	/// <summary>
	/// The design code choices shown beside a project.
	/// </summary>
	public static class DesignOptions
	{
		/// <summary>The design code together with its American subcode, as the status bar binds them.</summary>
		public static Tuple<CountryCode, AmericanSubcode> GetCountryCodeWithSubcode(CountryCode designCode, AmericanSubcode subcode)
		{
			return Tuple.Create(designCode, subcode);
		}
	}
}
