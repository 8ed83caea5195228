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
			// How a .prj file is read into the model is in no file: the import ends failed, and the
			// import task reports it as any failed import.
			return new ImportResult { Status = ImportStatus.Failed, ErrorMessage = sourceFilePath };
		}
	}
}
