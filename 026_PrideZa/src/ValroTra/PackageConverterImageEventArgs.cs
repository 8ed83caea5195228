using System;
using System.Linq;
using System.Reflection;
using PrideZa;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the national annex of the new project's settings.</summary>
	internal static class PackageConverterImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, NationalAnnexCode nationalAnnex)
		{
			// By the first of the annex's names that the open model has (EN is its GENERAL, Czech its CZ): ToString gives any of them, as the runtime picks it.
			string name = typeof(NationalAnnexCode).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => (NationalAnnexCode)f.GetValue(null) == nationalAnnex)
				.Select(f => f.Name).FirstOrDefault(n => Enum.IsDefined(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), n)) ?? nationalAnnex.ToString();
			settings.NationalAnnex = (SyneLin.OpenModel.Concrete.NationalAnnexCode)Enum.Parse(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), name);
		}
	}
}
