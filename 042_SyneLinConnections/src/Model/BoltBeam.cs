using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The member that a bolt grid's bolts go through in one of the grid's parts (the part's plate)
	/// and the library material it is made of.
	/// </summary>
	public class BoltBeam
	{
		public BoltBeam(IPlate plate)
		{
			Plate = plate;
		}

		public IPlate Plate { get; }

		/// <summary>The plate's library material; none where the part has no plate.</summary>
		public IMaterial BmLibMaterial => Plate?.Material;
	}
}
