namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the coordinate system of a plate's finite elements.</summary>
	internal static class CoordSystemHolder
	{
		internal static CI.Geometry3D.IMatrix44 InvokeStatic(SyneLin.Connections.Model.IPlate plate)
		{
			// It stands for 039's AnalysisModelCreatorOperations.GetCoordSystemFE, which is pending with its pieces (another version of the connection model): until it builds, it gives its type's default.
			return null;
		}
	}
}
