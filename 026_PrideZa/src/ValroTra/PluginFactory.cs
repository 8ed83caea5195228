using System;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The country of the project, as the suite's design codes name it.</summary>
	internal static class PluginFactory
	{
		public static GALVENO.CountryCode ToggleVector(ProjectInfo projectInfo)
		{
			return (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), projectInfo.CountryCode.ToString());
		}
	}
}
