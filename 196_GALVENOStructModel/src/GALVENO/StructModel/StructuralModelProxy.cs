using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// A structural model whose items are those of another storage (as a storage proxy that keeps
	/// a check's changes away from the project): its containers and factories work on that storage,
	/// while the design code, buckling systems, changes and conversion tables are the model's.
	/// </summary>
	public class StructuralModelProxy : IStructuralModel
	{
		private readonly IStructuralModel structModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModelProxy"/> class.
		/// </summary>
		/// <param name="contStorage">The storage of the items.</param>
		/// <param name="structModel">The model that the proxy stands for.</param>
		public StructuralModelProxy(IContainerStorage contStorage, IStructuralModel structModel)
		{
			this.ContainerStorage = contStorage;
			this.structModel = structModel;
			this.LoadingFactory = new GALVENO.StructModel.Loading.LoadingItemFactoryEC(contStorage);
			this.PrestressFactory = new GALVENO.StructModel.Libraries.Prestress.PrestressItemFactoryEC(contStorage);
			this.ConstructionStageFactory = new SyneLin.StructModel.Libraries.ConstructionStage.ConstructionStageFactory(contStorage);
		}

		/// <inheritdoc/>
		public IContainerStorage ContainerStorage { get; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.ILoadingItemFactory LoadingFactory { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.ILoadingItemFactory FakeLoadingFactory => new GALVENO.StructModel.Loading.LoadingItemFactoryEC();

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory PrestressFactory { get; set; }

		/// <inheritdoc/>
		public SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStageFactory ConstructionStageFactory { get; set; }

		/// <inheritdoc/>
		public ModelChanges ModelChanges => this.structModel.ModelChanges;

		/// <inheritdoc/>
		public GALVENO.StructModel.Structure.ISystemLengthsInModel SystemLengths => this.structModel.SystemLengths;

		/// <inheritdoc/>
		public GALVENO.CountryCode DesignCode => this.structModel.DesignCode;

		/// <inheritdoc/>
		public void SetDesignCode(GALVENO.CountryCode code, SyneLin.MPRL.IMprlManager mprl) => this.structModel.SetDesignCode(code, mprl);

		/// <inheritdoc/>
		public void SetMprlManager(SyneLin.MPRL.IMprlManager mprl) => this.structModel.SetMprlManager(mprl);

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
		/// <inheritdoc/>
		public ModelVersions Versions => this.structModel.Versions;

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

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.DangerousCombiProvider GetDangerousCombiProvider()
		{
			return this.structModel.GetDangerousCombiProvider();
		}

		/// <inheritdoc/>
		public GALVENO.StructModel.Loading.UserDefinedInternalForcesProvider GetUserDefinedInternalForcesProvider()
		{
			return this.structModel.GetUserDefinedInternalForcesProvider();
		}

		/// <inheritdoc/>
		public void DisposeDangerousCombiProvider()
		{
			this.structModel.DisposeDangerousCombiProvider();
		}

		/// <inheritdoc/>
		public ConversionTablesProvider GetConversionTablesProvider()
		{
			return this.structModel.GetConversionTablesProvider();
		}

		/// <inheritdoc/>
		public IDictionary<Guid, IContainer> GetAllData()
		{
			return StructuralModel.GetAllData(this.ContainerStorage);
		}

		/// <inheritdoc/>
		public IContainerStorage GetAllDataToStorage()
		{
			return StructuralModel.GetAllDataToStorage(this);
		}

		public IContainerStorage MainContainer => ContainerStorage;
	}
}
