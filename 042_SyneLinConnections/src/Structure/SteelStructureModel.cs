using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Structure
{
	/// <summary>
	/// The steel member model of a substructure, as the member model builder makes it (the member
	/// app's store keeps it as its generated model; 079's hidden calculator reads it by this name).
	/// </summary>
	public class SteelStructureModel : ISteelStructureModel
	{
		public ISubStructure Substructure { get; set; }

		public ILoadingModel Loading { get; set; }

		public IGeometricalModel Geometry { get; set; }
	}
}
