using GALVENO.StructModel.Structure;

namespace ValroTra
{
	/// <summary>A holder of the project service: The id of a connection point.</summary>
	internal static class EditorQueue
	{
		public static int ToggleVector(IConnectionPoint point)
		{
			return point.Id;
		}
	}
}
