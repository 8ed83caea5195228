using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The read-only view of a plate that the code checks take: its outline in its own LCS,
	/// thickness and kind.
	/// </summary>
	public interface IOpenPlate
	{
		int UniqueId { get; }

		string Name { get; }

		double Thickness { get; }

		IMatrix44 LCS { get; }

		IRegion3D Geometry { get; }

		PartType PartType { get; }

		GALVENO.StructModel.Libraries.Material.IMaterial Material { get; }
	}
}
