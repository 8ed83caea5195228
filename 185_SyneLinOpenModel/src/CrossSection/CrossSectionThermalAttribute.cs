namespace SyneLin.OpenModel.CrossSection
{
	public class CrossSectionThermalAttribute : OpenElementId
	{
		public ReferenceElement RefObjectId { get; set; }
		public ThermalConductivityLimit ThermalConductivityLimit { get; set; }
	}
}
