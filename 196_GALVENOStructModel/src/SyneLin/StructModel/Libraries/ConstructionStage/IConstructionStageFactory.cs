namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>Makes the construction stages of a structural model.</summary>
	public interface IConstructionStageFactory
	{
		/// <summary>Makes a stage of the model, with the next id, in the model's storage.</summary>
		/// <returns>The stage.</returns>
		IConstructionStage CreateConstructionStage();

		/// <summary>Makes a stage outside the model (such as a filter's "all stages" item).</summary>
		/// <returns>The stage.</returns>
		IConstructionStage CreateStandAloneConstructionStage();
	}
}
