using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCssService;

namespace GALVENO
{
	/// <summary>
	/// The design codes a program offers at its first run: the country codes that are also library
	/// codes (the wizard's choice is saved as the library code of the same name).
	/// </summary>
	public static class CountryCodeHelper
	{
		public static IList<CountryCode> GetAvailableCountries()
		{
			return Enum.GetValues(typeof(CountryCode)).Cast<CountryCode>()
				.Where(code => Enum.IsDefined(typeof(CodeType), code.ToString()))
				.Distinct()
				.ToList();
		}
	}
}
