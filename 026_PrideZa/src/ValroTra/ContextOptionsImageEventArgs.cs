using System;
using System.Linq;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the country of the new project's settings.</summary>
	internal static class ContextOptionsImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, GALVENO.CountryCode countryCode)
		{
			// A code prints any of its names (ECEN as EC2_EN); the open model's code is the first of its names, as they are declared, that the open model has.
			string name = typeof(GALVENO.CountryCode).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select(f => f.Name).FirstOrDefault(n => Enum.IsDefined(typeof(SyneLin.OpenModel.CountryCode), n) && (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), n) == countryCode) ?? countryCode.ToString();
			settings.Code = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), name);
		}
	}
}
