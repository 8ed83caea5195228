using GALVENO.Analysis;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// A section of a member where it is checked: where it lies on the member and on the buckling
	/// system, the internal forces there, and the check's own data of the section.
	/// </summary>
	public interface ISectionOnBucklingSystem1D<SectionDataType>
	{
		IMember1D Member1D { get; set; }

		double PositionOnMember { get; set; }

		int IndexOfPositionOnMember { get; set; }

		double PositionOnSystem { get; set; }

		SectionDataType CutData { get; set; }

		IInternalForce SectionForces { get; set; }
	}
}
