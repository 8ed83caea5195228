namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: an enumerator's step to its next item.</summary>
	internal static class EnumeratorMoveNext
	{
		internal static bool Invoke(System.Collections.IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}
	}
}
