using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of the structure taken out to be designed on its own: its geometry and its design
	/// members.
	/// </summary>
	[Serializable]
	public class SubStructure : ElementBase, ISubStructure
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SubStructure"/> class, with empty geometry.
		/// </summary>
		public SubStructure()
		{
			this.Geometry = new SubStructureGeometry();
			this.DesignMembers = new SubStructureDesignMembers(this.Geometry);
		}

		/// <inheritdoc/>
		public ISubStructureGeometry Geometry { get; }

		/// <inheritdoc/>
		public ISubStructureDesignMembers DesignMembers { get; }

		/// <inheritdoc/>
		public int SubStructureNo { get; set; }

		/// <inheritdoc/>
		public bool IsConfigured { get; set; }

		/// <inheritdoc/>
		/// <remarks>The stored loadings are kept in the model storage's ISubStructureLoading container; no built line
		/// hands a substructure its own, so it starts with an empty loading.</remarks>
		public ISubStructureLoading Loading { get; } = new SubStructureLoading();
	}
}
