namespace Singletons
{
	/// <summary>Holder of 075's start-up program: imports a project file through its generator.</summary>
	internal static partial class Holder138
	{
		internal static GALVENO.Imports.IImportResult Invoke(GALVENO.StartupApp.ImportFromEpw.EpwModelGenerator generator, string workingPath, string sourceFilePath, SyneLin.MPRL.IMprlManager mprl, object importSettingParam, ref GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return generator.Import(workingPath, sourceFilePath, mprl, importSettingParam, ref inputParam);
		}
	}
}
