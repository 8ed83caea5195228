namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the imported model's source files.</summary>
	internal static class InstanceHolder0902
	{
		internal static System.Collections.Generic.IList<string> Invoke(object sourceFiles)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
