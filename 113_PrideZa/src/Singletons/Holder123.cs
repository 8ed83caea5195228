namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the plate id of a weld's side.</summary>
	internal static class Holder123
	{
		internal static int InvokeStatic(int uniqueId, bool opositeSide)
		{
			// What it stands for is in no file: it gives its type's default.
			return 0;
		}
	}
}
