namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the coordinate system of a plate's finite elements.</summary>
	internal static class CoordSystemHolder
	{
		internal static CI.Geometry3D.IMatrix44 InvokeStatic(SyneLin.Connections.Model.IPlate plate)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
