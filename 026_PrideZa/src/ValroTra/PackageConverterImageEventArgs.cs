using System;
using System.Linq;
using PrideZa;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the national annex of the new project's settings.</summary>
	internal static class PackageConverterImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, NationalAnnexCode nationalAnnex)
		{
			// An annex prints any of its names (EN as EU_recommended); the open model's annex is the first of its names, as they are declared, that the open model has.
			string name = typeof(NationalAnnexCode).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select(f => f.Name).FirstOrDefault(n => Enum.IsDefined(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), n) && (NationalAnnexCode)Enum.Parse(typeof(NationalAnnexCode), n) == nationalAnnex) ?? nationalAnnex.ToString();
			settings.NationalAnnex = (SyneLin.OpenModel.Concrete.NationalAnnexCode)Enum.Parse(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), name);
		}
	}
}
