using System;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The read-only view of a plate that the checks take (<see cref="OpenModelExtensions.ToSimplePlate"/>).
	/// </summary>
	public class SimplePlate : IOpenPlate
	{
		public SimplePlate(IPlate plate)
		{
			Source = plate;
			PartType = Enum.TryParse(plate.PartType.ToString(), out PartType partType) ? partType : PartType.NotSet;
		}

		/// <summary>
		/// The model's plate this view shows.
		/// </summary>
		public IPlate Source { get; }

		public int UniqueId => Source.UniqueId;

		public string Name => Source.Name;

		public double Thickness => Source.Thickness;

		public IMatrix44 LCS => Source.LCS;

		public IRegion3D Geometry => Source.Geometry;

		public PartType PartType { get; }

		public GALVENO.StructModel.Libraries.Material.IMaterial Material => Source.Material;
	}
}
