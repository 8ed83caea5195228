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

		/// <summary>Gets the polyline of the member in the evaluation model, or null when it has none (its line is then its theoretical members' axis).</summary>
		IPolyLine3D EvaluationModel { get; }
	}
}
