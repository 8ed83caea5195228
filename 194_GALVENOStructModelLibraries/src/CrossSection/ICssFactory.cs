namespace GALVENO.StructModel.Libraries.CrossSection
{
	public interface ICssFactory
	{
	}
}
