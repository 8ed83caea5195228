namespace CI.DataModel
{
	/// <summary>
	/// A persistent object that a model item factory keeps in the model's containers.
	/// </summary>
	public interface IPersistentObj : IPersistentBase
	{
	}
}
