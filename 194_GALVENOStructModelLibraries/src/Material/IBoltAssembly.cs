namespace GALVENO.StructModel.Libraries.Material
{
	public interface IBoltAssembly
	{
		int Id { get; }
	}
}
