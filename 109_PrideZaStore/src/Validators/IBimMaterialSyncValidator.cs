namespace PrideZa.Store.Validators
{
	/// <summary>
	/// Checks whether the selected items' materials can be synchronised with newly imported BIM models.
	/// </summary>
	public interface IBimMaterialSyncValidator : IBimEntitySyncValidator
	{
	}
}
