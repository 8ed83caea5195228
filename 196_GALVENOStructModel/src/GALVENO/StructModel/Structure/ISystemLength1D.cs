using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The system length of members that buckle together: the members in their order along the
	/// system, its nodes and the parts between them, and how the buckling values of each direction
	/// are given.
	/// </summary>
	public interface ISystemLength1D : IModelItem
	{
		IList<IMember1D> Members1D { get; }

		/// <summary>Gets the nodes in their order along the system; one more than the parts.</summary>
		IList<INodeOnSystemLength> Nodes { get; }

		IList<ISystemLengthPart> Parts { get; }

		/// <summary>Gets or sets whether the zz and yz directions take the lateral-torsional buckling system.</summary>
		bool UseTheSameBucklingSystemForZZandYZasLTB { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingYY { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingZZ { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingYZ { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingMcr { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingZZBottomSide { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingMcrBottomSide { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingZZUpperSide { get; set; }

		TypeOfInputBuckling TypeOfInputBucklingMcrUpperSide { get; set; }
	}
}
