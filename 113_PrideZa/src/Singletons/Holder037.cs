namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the enumerator of the 1D members.</summary>
	internal static class Holder037
	{
		internal static System.Collections.Generic.IEnumerator<GALVENO.StructModel.Structure.IMember1D> Invoke(System.Collections.Generic.IEnumerable<GALVENO.StructModel.Structure.IMember1D> members)
		{
			return members.GetEnumerator();
		}
	}
}
