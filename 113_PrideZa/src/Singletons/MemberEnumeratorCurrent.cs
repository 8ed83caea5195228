namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the 1D member an enumerator stands at.</summary>
	internal static class MemberEnumeratorCurrent
	{
		internal static GALVENO.StructModel.Structure.IMember1D Invoke(System.Collections.Generic.IEnumerator<GALVENO.StructModel.Structure.IMember1D> enumerator)
		{
			return enumerator.Current;
		}
	}
}
