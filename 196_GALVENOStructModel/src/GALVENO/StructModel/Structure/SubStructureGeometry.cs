using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of a substructure: its real and theoretical design members, its connection
	/// points and its supports.
	/// </summary>
	[Serializable]
	public class SubStructureGeometry : ISubStructureGeometry
	{
		/// <inheritdoc/>
		public IList<IDesignMemberInSubStructure> RealMembers { get; private set; } = new List<IDesignMemberInSubStructure>();

		/// <inheritdoc/>
		public IList<IDesignMemberInSubStructure> TheoreticalMembers { get; private set; } = new List<IDesignMemberInSubStructure>();

		/// <inheritdoc/>
		public IList<IConnectionPoint> ConnectionPoints { get; private set; } = new List<IConnectionPoint>();

		/// <inheritdoc/>
		public IList<IModelItem> Supports { get; private set; } = new List<IModelItem>();

		/// <summary>Gets the design members: the real ones (the theoretical ones are only linked to them).</summary>
		public IEnumerable<IDesignMemberInSubStructure> DesignMembers => this.RealMembers;

		/// <inheritdoc/>
		public void AddConnectionPoint(IConnectionPoint connectionPoint)
		{
			this.ConnectionPoints.Add(connectionPoint);
		}

		/// <inheritdoc/>
		public ISubStructureGeometry ShallowCopy()
		{
			return new SubStructureGeometry
			{
				RealMembers = new List<IDesignMemberInSubStructure>(this.RealMembers),
				TheoreticalMembers = new List<IDesignMemberInSubStructure>(this.TheoreticalMembers),
				ConnectionPoints = new List<IConnectionPoint>(this.ConnectionPoints),
				Supports = new List<IModelItem>(this.Supports),
			};
		}

		public IEnumerable<IDesignMemberInSubStructure> Members => DesignMembers;
	}
}
