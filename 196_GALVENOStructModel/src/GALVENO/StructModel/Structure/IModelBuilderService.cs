namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Builds the analysis model of a substructure from its geometry and loading; the member app
	/// gets it from the container and hands it to its store, presentation and calculation.
	/// </summary>
	public interface IModelBuilderService<TSubStructure, TGeometry, TLoading, TParam, TResult>
	{
		/// <summary>
		/// The steel member model of the substructure of the project, built from its geometry and
		/// loading with the builder's parameters (020's ConnectionReducer2).
		/// </summary>
		TResult GetSteelStructureModel(SyneLin.IIdeaProject project, TSubStructure subStructure, TGeometry geometry, TLoading loading, TParam param);
	}
}
