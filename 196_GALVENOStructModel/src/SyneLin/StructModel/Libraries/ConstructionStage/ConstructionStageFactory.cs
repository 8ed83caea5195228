using System.Linq;
using CI.DataModel;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>Makes the construction stages of a structural model; the model's go into its storage.</summary>
	public class ConstructionStageFactory : ModelItemFactoryBase, IConstructionStageFactory
	{
		private readonly IContainerStorage storage;

		private int lastStageId;

		public ConstructionStageFactory(IContainerStorage storage)
			: base(storage)
		{
			this.storage = storage;
		}

		/// <inheritdoc/>
		public IConstructionStage CreateConstructionStage()
		{
			// A new stage takes an id after those of the stages the storage holds already (a model opened or copied),
			// so that it does not take the place of one of them.
			this.lastStageId = System.Math.Max(this.lastStageId, this.storage.GetContainer<IConstructionStage>().GetElements().Keys.DefaultIfEmpty(0).Max());
			var stage = this.CreatePersistentObj<ConstructionStage, IConstructionStage>(ref this.lastStageId);
			stage.Id = this.lastStageId;
			return stage;
		}

		/// <inheritdoc/>
		public IConstructionStage CreateStandAloneConstructionStage()
		{
			return new ConstructionStage();
		}
	}
}
