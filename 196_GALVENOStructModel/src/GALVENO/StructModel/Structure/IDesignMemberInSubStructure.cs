using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design member as a substructure holds it.
	/// </summary>
	public interface IDesignMemberInSubStructure : IModelItem
	{
		/// <summary>Gets or sets the design member.</summary>
		IDesignMember DesignMember { get; set; }

		/// <summary>Gets the 1D members its design member is made of (none when it has no design member).</summary>
		IList<IModelItem> Member1Ds { get; }

		/// <summary>Gets the polyline of the member in the evaluation model, or null when it has none (its line is then its theoretical members' axis).</summary>
		IPolyLine3D EvaluationModel { get; }

		/// <summary>Gets or sets whether the substructure designs the member (real) or only takes it in (theoretical).</summary>
		ConnectedMemberType Type { get; set; }

		/// <summary>Gets or sets how the member's beam is modelled.</summary>
		BeamModelRestriction ModelType { get; set; }

		/// <summary>Gets or sets the design data of the member, or null when it has none.</summary>
		CI.ProjectData.IMemberData MemberData { get; set; }

		/// <summary>Gets the connection points on the member, in their order along it.</summary>
		IList<IConnectionPoint> SortedConnections { get; }

		/// <summary>Adds a connection point on the member at its place along it.</summary>
		void AddPoint(IConnectionPoint connectionPoint);
	}
}
