namespace GALVENO.StructModel.Libraries.Material
{
	public interface IMatTimber
	{
	}
}
