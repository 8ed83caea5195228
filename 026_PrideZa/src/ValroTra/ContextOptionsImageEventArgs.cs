using System;
using System.Linq;
using System.Reflection;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the country of the new project's settings.</summary>
	internal static class ContextOptionsImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, GALVENO.CountryCode countryCode)
		{
			// By the first of the code's names that the open model has: ToString gives any of them, as the runtime picks it.
			string name = typeof(GALVENO.CountryCode).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => (GALVENO.CountryCode)f.GetValue(null) == countryCode)
				.Select(f => f.Name).FirstOrDefault(n => Enum.IsDefined(typeof(SyneLin.OpenModel.CountryCode), n)) ?? countryCode.ToString();
			settings.Code = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), name);
		}
	}
}
