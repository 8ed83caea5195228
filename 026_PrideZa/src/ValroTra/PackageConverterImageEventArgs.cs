using System;
using System.Linq;
using PrideZa;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the national annex of the new project's settings.</summary>
	internal static class PackageConverterImageEventArgs
	{
		/// <summary>
		/// The open model's annex of the same name: the one of its names that the annex holds for the
		/// same annex (the annex prints one of its other names, EU_recommended for EN, cz for Czech).
		/// </summary>
		public static void ToggleVector(ProjectSettings settings, NationalAnnexCode nationalAnnex)
		{
			string name = Enum.GetNames(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode)).FirstOrDefault(n => Enum.IsDefined(typeof(NationalAnnexCode), n) && (NationalAnnexCode)Enum.Parse(typeof(NationalAnnexCode), n) == nationalAnnex);
			settings.NationalAnnex = (SyneLin.OpenModel.Concrete.NationalAnnexCode)Enum.Parse(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), name ?? nationalAnnex.ToString());
		}
	}
}
