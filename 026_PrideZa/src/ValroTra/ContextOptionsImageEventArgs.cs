using System;
using System.Linq;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the country of the new project's settings.</summary>
	internal static class ContextOptionsImageEventArgs
	{
		/// <summary>
		/// The open model's code of the same name: the one of its names that the design code holds
		/// for the same code (the design code prints one of its other names, EC2_EN for ECEN).
		/// </summary>
		public static void ToggleVector(ProjectSettings settings, GALVENO.CountryCode countryCode)
		{
			string name = Enum.GetNames(typeof(SyneLin.OpenModel.CountryCode)).FirstOrDefault(n => Enum.IsDefined(typeof(GALVENO.CountryCode), n) && (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), n) == countryCode);
			settings.Code = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), name ?? countryCode.ToString());
		}
	}
}
