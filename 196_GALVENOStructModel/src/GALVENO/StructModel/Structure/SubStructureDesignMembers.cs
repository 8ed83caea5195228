using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The design members of a substructure as its geometry holds them: the real ones are its own,
	/// the theoretical ones are linked to it.
	/// </summary>
	[Serializable]
	public class SubStructureDesignMembers : ISubStructureDesignMembers
	{
		private readonly ISubStructureGeometry geometry;

		/// <summary>
		/// Initializes a new instance of the <see cref="SubStructureDesignMembers"/> class.
		/// </summary>
		/// <param name="geometry">The geometry of the substructure.</param>
		public SubStructureDesignMembers(ISubStructureGeometry geometry)
		{
			this.geometry = geometry;
		}

		/// <inheritdoc/>
		public IEnumerable<IDesignMemberInSubStructure> Members => this.geometry.RealMembers;

		/// <inheritdoc/>
		public IEnumerable<IDesignMemberInSubStructure> LinkedMembers => this.geometry.TheoreticalMembers;

		/// <inheritdoc/>
		public IEnumerator<IDesignMemberInSubStructure> GetEnumerator() => this.Members.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
