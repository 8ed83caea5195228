using SyneLin.DRDesign;

namespace SyneLin.DRDesignService
{
	/// <summary>
	/// The operations host of a DR design task, as the editor item resolves it from its container
	/// and the repository hands it on: it holds the task's 2D model.
	/// </summary>
	public interface IDRDesignOperations
	{
		/// <summary>The task's 2D model.</summary>
		IDRModel2D DRDesignModel2D { get; }
	}
}
