using System;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A node of a system length.
	/// </summary>
	[Serializable]
	public class NodeOnSystemLength : INodeOnSystemLength
	{
		/// <inheritdoc/>
		public double PositionOnSystemLength { get; set; }

		/// <inheritdoc/>
		public int IdNode { get; set; }

		/// <inheritdoc/>
		public INodalRestraining Restraining { get; } = new NodalRestraining();
	}
}
