using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// What every part of a connection model carries: the caller's id, the model's own id (OCSId,
	/// given by the model's repository and unique among parts of one kind, so it is the part's
	/// UniqueId), its name, the operation that made it, its coordinate system and material.
	/// </summary>
	public abstract class ConnectionPartBase : IConnectionPart
	{
		public int Id { get; set; }

		public int OCSId { get; set; }

		public int UniqueId => OCSId;

		public string Name { get; set; }

		public int OperationId { get; set; }

		public int OperationSubId { get; set; }

		public IMatrix44 LCS { get; set; }

		public IMaterial Material { get; set; }

		/// <summary>
		/// A part is in the analysis until its builder takes it out.
		/// </summary>
		public bool IsValidForAnalysis { get; set; } = true;

		public override string ToString()
		{
			return Name ?? GetType().Name + OCSId;
		}
	}
}
