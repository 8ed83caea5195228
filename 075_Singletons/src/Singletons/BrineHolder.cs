namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a type by its handle.</summary>
	internal static class BrineHolder
	{
		internal static System.Type Create(System.RuntimeTypeHandle handle)
		{
			return System.Type.GetTypeFromHandle(handle);
		}
	}
}
