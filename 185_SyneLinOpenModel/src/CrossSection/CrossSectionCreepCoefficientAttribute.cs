namespace SyneLin.OpenModel.CrossSection
{
	public class CrossSectionCreepCoefficientAttribute : OpenElementId
	{
		public ReferenceElement RefObjectId { get; set; }
		public double CreepCoefficient { get; set; }
	}
}
