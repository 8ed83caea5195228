using System;
using PrideZa;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the national annex of the new project's settings.</summary>
	internal static class PackageConverterImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, NationalAnnexCode nationalAnnex)
		{
			settings.NationalAnnex = (SyneLin.OpenModel.Concrete.NationalAnnexCode)Enum.Parse(typeof(SyneLin.OpenModel.Concrete.NationalAnnexCode), nationalAnnex.ToString());
		}
	}
}
