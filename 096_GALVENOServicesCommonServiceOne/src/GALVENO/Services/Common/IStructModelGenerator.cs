using GALVENO.Imports;
using SyneLin.MPRL;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Builds the structural model from a source file (an open model, a BIM export) into the
	/// working directory; the service input is handed in and may be replaced by the one it makes.
	/// </summary>
	public interface IStructModelGenerator
	{
		IImportResult Import(string workingPath, string sourceFilePath, IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam);
	}
}
