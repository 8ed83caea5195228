using System;
using System.Collections.Generic;
using System.IO;
using CI.DataModel;
using PrideZa;
using SyneLin.MPRL;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The structural model: keeps each type of item in its own container of the storage.
	/// </summary>
	public class StructuralModel : IStructuralModel, IDisposable
	{
		private GALVENO.StructModel.Loading.DangerousCombiProvider dangerousCombiProvider;

		private GALVENO.StructModel.Loading.UserDefinedInternalForcesProvider userDefinedInternalForcesProvider;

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

		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModel"/> class of a project: its
		/// database's path in the project's working folder, the material and profile library, the
		/// project's shared library repository and, when opened from one, the database's stream.
		/// The items are held in memory.
		/// </summary>
		public StructuralModel(string databasePath, IMprlManager mprl, ILibEntityRepository libEntityRepository, Stream structModelDb)
			: this()
		{
			this.DatabasePath = databasePath;
			this.Mprl = mprl;
			this.LibEntityRepository = libEntityRepository;
			this.StructModelDb = structModelDb;
		}

		/// <inheritdoc/>
		public IContainerStorage ContainerStorage { get; }

		/// <summary>Gets the path of the model's database, null for a model of no project.</summary>
		public string DatabasePath { get; }

		/// <summary>Gets the material and profile library the model's design code was set with.</summary>
		public IMprlManager Mprl { get; private set; }

		/// <summary>Gets the project's shared repository of library entities.</summary>
		public ILibEntityRepository LibEntityRepository { get; }

		/// <summary>Gets the stream the model's database was opened from, if any.</summary>
		public Stream StructModelDb { get; }

		/// <inheritdoc/>
		public GALVENO.CountryCode DesignCode { get; private set; }

		/// <inheritdoc/>
		public IContainerStorage Storage => this.ContainerStorage;

		public IContainerStorage StorageContainer => this.ContainerStorage;

		/// <inheritdoc/>
		public GALVENO.Services.Common.CheckMemberFactory CheckStructMemberFactory => new GALVENO.Services.Common.CheckMemberFactory(this.ContainerStorage);

		/// <inheritdoc/>
		public GALVENO.Services.Common.CheckMemberFactory CheckFactory => this.CheckStructMemberFactory;

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.IStructureItemFactory StructureItemFactory => new GALVENO.StructModel.Structure.StructureItemFactory(this.ContainerStorage);

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.IStructureItemFactory RebarFactory => this.StructureItemFactory;

		/// <inheritdoc/>
		public CI.ProjectData.IMemberDataFactory MemberDataFactory => new CI.ProjectData.MemberDataFactory(this.ContainerStorage);

		/// <inheritdoc/>
		public CI.ProjectData.ProjectDataClassFactory ProjectDataClassFactory => new CI.ProjectData.ProjectDataClassFactory(this.ContainerStorage, this.DesignCode);

		/// <inheritdoc/>
		public IAnalysisModelManager AnalysisModelManagerData => new AnalysisModelManager(this.ContainerStorage);

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.ILoadingItemFactory LoadingFactory { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.ILoadingItemFactory FakeLoadingFactory => new GALVENO.StructModel.Loading.LoadingItemFactoryEC();

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory PrestressFactory { get; set; }

		/// <inheritdoc/>
		public SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStageFactory ConstructionStageFactory { get; set; }

		public ModelChanges ModelChanges { get; } = new ModelChanges();

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.ISystemLengthsInModel SystemLengths { get; } = new GALVENO.StructModel.Structure.SystemLengthsInModel();

		/// <inheritdoc/>
		/// <inheritdoc/>
		public ModelVersions Versions { get; } = new ModelVersions();

		/// <inheritdoc/>
		public void Refresh()
		{
			foreach (IContainer container in this.GetAllData().Values)
			{
				container.Refresh(true);
			}
		}

		public IContainerStorage GetContainerStorage()
		{
			return this.ContainerStorage;
		}

		/// <summary>The model's nodes on lines (the points where items stand on a member's line).</summary>
		public IContainer<CI.Geometry3D.GeometryModel.INodeOnLine> NodeOnLineContainer => this.GetContainer<CI.Geometry3D.GeometryModel.INodeOnLine>();

		/// <inheritdoc/>
		public IContainer<T> GetContainer<T>()
			where T : class
		{
			return this.ContainerStorage.GetContainer<T>();
		}

		/// <inheritdoc/>
		public void Commit()
		{
			this.ContainerStorage.Commit();
		}

		/// <summary>
		/// Sets the design code of the model; the open model's code converts to the suite's by its
		/// value.
		/// </summary>
		public void SetDesignCode(SyneLin.OpenModel.CountryCode code, IMprlManager mprl)
		{
			this.SetDesignCode((GALVENO.CountryCode)(int)code, mprl);
		}

		/// <inheritdoc/>
		public void SetDesignCode(GALVENO.CountryCode code, IMprlManager mprl)
		{
			this.DesignCode = code;
			this.Mprl = mprl;
		}

		/// <inheritdoc/>
		public void SetMprlManager(IMprlManager mprl)
		{
			this.Mprl = mprl;
		}

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.DangerousCombiProvider GetDangerousCombiProvider()
		{
			return this.dangerousCombiProvider ?? (this.dangerousCombiProvider = new GALVENO.StructModel.Loading.DangerousCombiProvider());
		}

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.UserDefinedInternalForcesProvider GetUserDefinedInternalForcesProvider()
		{
			return this.userDefinedInternalForcesProvider ?? (this.userDefinedInternalForcesProvider = new GALVENO.StructModel.Loading.UserDefinedInternalForcesProvider());
		}

		/// <inheritdoc/>
		public void DisposeDangerousCombiProvider()
		{
			this.dangerousCombiProvider = null;
		}

		/// <inheritdoc/>
		public ConversionTablesProvider GetConversionTablesProvider()
		{
			return new ConversionTablesProvider(this.DatabasePath == null ? null : Path.GetDirectoryName(this.DatabasePath));
		}

		/// <inheritdoc/>
		public IDictionary<Guid, IContainer> GetAllData()
		{
			return GetAllData(this.ContainerStorage);
		}

		/// <inheritdoc/>
		public IContainerStorage GetAllDataToStorage()
		{
			return GetAllDataToStorage(this);
		}

		/// <summary>Gets the containers of a storage that lists them, under their ids.</summary>
		internal static IDictionary<Guid, IContainer> GetAllData(IContainerStorage storage)
		{
			var data = new Dictionary<Guid, IContainer>();
			foreach (IContainer container in (IEnumerable<IContainer>)storage)
			{
				data[container.ContainerId] = container;
			}

			return data;
		}

		/// <summary>Copies every container of the model into a new storage, the items under their ids.</summary>
		internal static IContainerStorage GetAllDataToStorage(IStructuralModel model)
		{
			var storage = new CI.DataModel.ContainerStorage();
			foreach (IContainer container in model.GetAllData().Values)
			{
				storage.GetContainer(container.GetContItemType()).Copy(container);
			}

			return storage;
		}

		/// <summary>
		/// Forgets the changes not taken over yet; the database stream is disposed by the project
		/// that opened it.
		/// </summary>
		public void Dispose()
		{
			this.ModelChanges.Clear();
		}

		public IContainerStorage MainContainer => ContainerStorage;
	}
}
