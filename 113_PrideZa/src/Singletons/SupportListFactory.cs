namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: a new list of supports.</summary>
	internal static class SupportListFactory
	{
		internal static System.Collections.Generic.List<GALVENO.StructModel.Structure.IPointSupportNode> InvokeStatic()
		{
			return new System.Collections.Generic.List<GALVENO.StructModel.Structure.IPointSupportNode>();
		}
	}
}
