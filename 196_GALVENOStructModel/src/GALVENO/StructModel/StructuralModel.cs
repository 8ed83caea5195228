using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The structural model: keeps each type of item in its own container of the storage.
	/// </summary>
	public class StructuralModel : IStructuralModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModel"/> class, empty.
		/// </summary>
		public StructuralModel()
			: this(new CI.DataModel.ContainerStorage())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModel"/> class on a storage.
		/// </summary>
		/// <param name="containerStorage">The storage of the containers.</param>
		public StructuralModel(IContainerStorage containerStorage)
		{
			this.ContainerStorage = containerStorage;
			this.LoadingFactory = new GALVENO.StructModel.Loading.LoadingItemFactoryEC(containerStorage);
			this.PrestressFactory = new GALVENO.StructModel.Libraries.Prestress.PrestressItemFactoryEC(containerStorage);
			this.ConstructionStageFactory = new SyneLin.StructModel.Libraries.ConstructionStage.ConstructionStageFactory(containerStorage);
		}

		/// <inheritdoc/>
		public IContainerStorage ContainerStorage { get; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.ILoadingItemFactory LoadingFactory { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory PrestressFactory { get; set; }

		/// <inheritdoc/>
		public SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStageFactory ConstructionStageFactory { get; set; }

		public ModelChanges ModelChanges { get; } = new ModelChanges();

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.ISystemLengthsInModel SystemLengths { get; } = new GALVENO.StructModel.Structure.SystemLengthsInModel();

		/// <inheritdoc/>
		public IContainerStorage GetContainerStorage()
		{
			return this.ContainerStorage;
		}

		/// <inheritdoc/>
		public void Commit()
		{
			this.ContainerStorage.Commit();
		}
	}
}
