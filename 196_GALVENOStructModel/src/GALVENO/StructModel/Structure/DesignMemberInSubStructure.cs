using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design member as a substructure holds it: its role there, its design data and the
	/// connection points on it, in their order along the member.
	/// </summary>
	[Serializable]
	public class DesignMemberInSubStructure : ElementBase, IDesignMemberInSubStructure
	{
		private readonly List<IConnectionPoint> sortedConnections = new List<IConnectionPoint>();

		/// <inheritdoc/>
		public IDesignMember DesignMember { get; set; }

		/// <inheritdoc/>
		public IList<IModelItem> Member1Ds => this.DesignMember?.Members ?? new List<IModelItem>();

		/// <inheritdoc/>
		public IPolyLine3D EvaluationModel { get; set; }

		/// <inheritdoc/>
		public ConnectedMemberType Type { get; set; }

		/// <inheritdoc/>
		public BeamModelRestriction ModelType { get; set; }

		/// <inheritdoc/>
		public CI.ProjectData.IMemberData MemberData { get; set; }

		/// <inheritdoc/>
		public IList<IConnectionPoint> SortedConnections => this.sortedConnections;

		/// <inheritdoc/>
		public void AddPoint(IConnectionPoint connectionPoint)
		{
			this.sortedConnections.Add(connectionPoint);

			// Ordered by the member of the design member the point lies on, then by its relative
			// position there; points on none keep their order after the others.
			List<IConnectionPoint> ordered = this.sortedConnections.OrderBy(this.GetPlace).ToList();
			this.sortedConnections.Clear();
			this.sortedConnections.AddRange(ordered);
		}

		private double GetPlace(IConnectionPoint connectionPoint)
		{
			IList<IModelItem> members = this.DesignMember?.Members;
			if (members != null && connectionPoint?.Node != null)
			{
				for (int i = 0; i < members.Count; i++)
				{
					double position = 0.0;
					if (members[i] is IMember1D member && member.Geometry != null && GeomOperation.GetRelativePosition(member.Geometry, connectionPoint.Node, ref position, GeomOperation.Tolerance))
					{
						return i + position;
					}
				}
			}

			return double.MaxValue;
		}
	}
}
