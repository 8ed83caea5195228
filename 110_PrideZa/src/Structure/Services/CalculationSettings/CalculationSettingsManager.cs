using System.IO;
using PrideZa;
using SyneLin.Common;

namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Reads the calculation settings of a project's substructures from the working copy of their
	/// file (051's ProjectService writes it there); a project without that file has none.
	/// </summary>
	public static class CalculationSettingsManager
	{
		public static CalculationSettings Load(ProjectLocationInfo projectLocation)
		{
			string fileName = projectLocation.GetCalculationSettingsFile(true);
			return File.Exists(fileName) ? DataContractHelper.Deserialize<CalculationSettings>(fileName) : null;
		}
	}
}
