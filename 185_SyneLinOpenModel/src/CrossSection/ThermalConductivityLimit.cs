namespace SyneLin.OpenModel.CrossSection
{
	public enum ThermalConductivityLimit
	{
		Lower,
		Upper
	}
}
