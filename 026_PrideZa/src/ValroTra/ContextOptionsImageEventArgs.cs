using System;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the country of the new project's settings.</summary>
	internal static class ContextOptionsImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, GALVENO.CountryCode countryCode)
		{
			settings.Code = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), countryCode.ToString());
		}
	}
}
