using GALVENO.Imports;
using GALVENO.Services.Common;
using SyneLin.MPRL;

namespace GALVENO.StartupApp.ImportFromEpw
{
	/// <summary>
	/// Builds the structural model from a project file (.prj) that another program of the suite
	/// wrote.
	/// </summary>
	internal class EpwModelGenerator : IStructModelGenerator
	{
		public IImportResult Import(string workingPath, string sourceFilePath, IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
