namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Builds the analysis model of a substructure from its geometry and loading; the member app
	/// gets it from the container and hands it to its store, presentation and calculation.
	/// </summary>
	public interface IModelBuilderService<TSubStructure, TGeometry, TLoading, TParam, TResult>
	{
	}
}
