namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the part of the imported model that lists its source files.</summary>
	internal static class InstanceHolder0232
	{
		internal static object Invoke(GALVENO.StructModel.IStructuralModel model)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
