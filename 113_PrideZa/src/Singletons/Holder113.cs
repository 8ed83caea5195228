namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: a support added to the list.</summary>
	internal static partial class Holder113
	{
		internal static void Invoke(System.Collections.Generic.List<GALVENO.StructModel.Structure.IPointSupportNode> supports, GALVENO.StructModel.Structure.IPointSupportNode support)
		{
			supports.Add(support);
		}
	}
}
