namespace Singletons
{
	/// <summary>Holder of 075's start-up program: imports a model file through a generator.</summary>
	internal static class Holder051
	{
		internal static GALVENO.Imports.IImportResult Invoke(GALVENO.Services.Common.IStructModelGenerator generator, string workingPath, string sourceFilePath, SyneLin.MPRL.IMprlManager mprl, object importSettingParam, ref GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return generator.Import(workingPath, sourceFilePath, mprl, importSettingParam, ref inputParam);
		}
	}
}
