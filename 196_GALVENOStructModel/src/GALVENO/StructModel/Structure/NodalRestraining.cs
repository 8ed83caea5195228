using System;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The buckling directions a node of a system length holds.
	/// </summary>
	[Serializable]
	public class NodalRestraining : INodalRestraining
	{
		/// <inheritdoc/>
		public bool YY { get; set; }

		/// <inheritdoc/>
		public bool ZZ { get; set; }

		/// <inheritdoc/>
		public bool YZ { get; set; }

		/// <inheritdoc/>
		public bool Ltb { get; set; }

		/// <inheritdoc/>
		public bool LtbBottomSide { get; set; }

		/// <inheritdoc/>
		public bool LtbUpperSide { get; set; }

		/// <inheritdoc/>
		public bool DefYY { get; set; }

		/// <inheritdoc/>
		public bool DefZZ { get; set; }

		/// <inheritdoc/>
		public bool Mcr { get; set; }
	}
}
