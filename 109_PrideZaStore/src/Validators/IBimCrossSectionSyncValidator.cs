namespace PrideZa.Store.Validators
{
	/// <summary>
	/// Checks whether the selected items' cross-sections can be synchronised with newly imported BIM models.
	/// </summary>
	public interface IBimCrossSectionSyncValidator : IBimEntitySyncValidator
	{
	}
}
