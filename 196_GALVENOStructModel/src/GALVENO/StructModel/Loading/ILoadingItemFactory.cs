namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Makes the loading items of a structural model (load groups, combinations, result classes)
	/// for its design code.
	/// </summary>
	public interface ILoadingItemFactory
	{
	}
}
