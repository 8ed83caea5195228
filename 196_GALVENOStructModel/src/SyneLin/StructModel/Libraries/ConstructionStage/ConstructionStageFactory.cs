using CI.DataModel;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>Makes the construction stages of a structural model; the model's go into its storage.</summary>
	public class ConstructionStageFactory : ModelItemFactoryBase, IConstructionStageFactory
	{
		private int lastStageId;

		public ConstructionStageFactory(IContainerStorage storage)
			: base(storage)
		{
		}

		/// <inheritdoc/>
		public IConstructionStage CreateConstructionStage()
		{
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
