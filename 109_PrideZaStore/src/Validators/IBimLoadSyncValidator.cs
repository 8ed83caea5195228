namespace PrideZa.Store.Validators
{
	/// <summary>
	/// Checks whether the selected items' loads can be synchronised with newly imported BIM models.
	/// </summary>
	public interface IBimLoadSyncValidator : IBimEntitySyncValidator
	{
	}
}
