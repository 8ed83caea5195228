namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the number of supports.</summary>
	internal static partial class Holder138
	{
		internal static int Invoke(System.Collections.Generic.ICollection<GALVENO.StructModel.Structure.IPointSupportNode> supports)
		{
			return supports.Count;
		}
	}
}
