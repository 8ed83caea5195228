namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the axis of a 1D member.</summary>
	internal static class SingletonHolder018
	{
		internal static CI.Geometry3D.IPolyLine3D Invoke(GALVENO.StructModel.Structure.IMember1D member)
		{
			return member.Geometry;
		}
	}
}
