namespace Singletons
{
	/// <summary>Holder of 075's start-up program: reads a model file into a project input.</summary>
	internal static class ModelReaderHolder
	{
		internal static GALVENO.Services.Common.IServiceInputParam Call(string fileName, string argument, SyneLin.MPRL.IMprlManager mprl)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
