namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project input of the model database in a folder.</summary>
	internal static class InstanceHolder097
	{
		internal static GALVENO.Services.Common.IServiceInputParam Invoke(string folderPath, SyneLin.MPRL.IMprlManager mprl, object first, object second)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
