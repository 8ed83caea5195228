namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The concrete data of a project: the code and its setup.
	/// </summary>
	public interface IProjectDataConcrete
	{
	}
}
