/*
 * Holds one section point of a buckling system: its member, positions on member and system,
 * generic cut data and internal forces.
 */
using GALVENO.Analysis;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne.CalculationData
{
	public class SectionOnBucklingSystemBase<SectionDataType> : ISectionOnBucklingSystem1D<SectionDataType>
	{
		public IMember1D Member1D { get; set; }
		public double PositionOnMember { get; set; }
		public int IndexOfPositionOnMember { get; set; }
		public double PositionOnSystem { get; set; }
		public SectionDataType CutData { get; set; }
		public IInternalForce SectionForces { get; set; }
	}
}
