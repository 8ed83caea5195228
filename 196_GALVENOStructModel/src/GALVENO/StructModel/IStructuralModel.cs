using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The structural model: its members, nodes, load cases and the other items, each type in
	/// its own container, found by id.
	/// </summary>
	public interface IStructuralModel
	{
		/// <summary>Gets the storage of the model's containers.</summary>
		IContainerStorage ContainerStorage { get; }

		/// <summary>Gets the storage of the model's containers, as <see cref="ContainerStorage"/>.</summary>
		IContainerStorage Storage { get; }

		/// <summary>Gets the storage of the model's containers, as <see cref="ContainerStorage"/>.</summary>
		IContainerStorage StorageContainer { get; }

		/// <summary>Gets the factory that makes the model's design members and check members.</summary>
		GALVENO.Services.Common.CheckMemberFactory CheckStructMemberFactory { get; }

		/// <summary>Gets the factory of the model's design and check members, as <see cref="CheckStructMemberFactory"/>.</summary>
		GALVENO.Services.Common.CheckMemberFactory CheckFactory { get; }

		/// <summary>Gets the storage of the model's containers.</summary>
		/// <returns>The storage.</returns>
		IContainerStorage GetContainerStorage();

		/// <summary>Gets the model's container of items of one type.</summary>
		/// <typeparam name="T">The type of the items.</typeparam>
		/// <returns>The container, from the model's storage.</returns>
		IContainer<T> GetContainer<T>()
			where T : class;

		/// <summary>Gets or sets the factory of the model's loading items.</summary>
		GALVENO.StructModel.Loading.ILoadingItemFactory LoadingFactory { get; set; }

		/// <summary>Gets a factory of loading items that the model does not keep.</summary>
		GALVENO.StructModel.Loading.ILoadingItemFactory FakeLoadingFactory { get; }

		/// <summary>Gets or sets the factory of the model's prestress items (stressing beds).</summary>
		GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory PrestressFactory { get; set; }

		/// <summary>Gets or sets the factory of the model's construction stages.</summary>
		SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStageFactory ConstructionStageFactory { get; set; }

		/// <summary>Gets the items added, changed or deleted since the changes were last taken over.</summary>
		ModelChanges ModelChanges { get; }

		/// <summary>Gets the buckling systems the model has made.</summary>
		GALVENO.StructModel.Structure.ISystemLengthsInModel SystemLengths { get; }

		/// <summary>Stores the items changed since the last commit.</summary>
		void Commit();

		/// <summary>Gets the data versions the model was written in.</summary>
		ModelVersions Versions { get; }

		/// <summary>Tells the listeners of every container that its content changed.</summary>
		void Refresh();

		/// <summary>Gets the design code of the model.</summary>
		GALVENO.CountryCode DesignCode { get; }

		/// <summary>Sets the design code of the model and the library manager it reads the code's items from.</summary>
		void SetDesignCode(GALVENO.CountryCode code, SyneLin.MPRL.IMprlManager mprl);

		/// <summary>Sets the library manager the model reads its items from (020's SaveProjectAction, before the model's snapshot).</summary>
		void SetMprlManager(SyneLin.MPRL.IMprlManager mprl);

		/// <summary>Gets the factory that makes the structure's items in the model's storage.</summary>
		GALVENO.StructModel.Structure.IStructureItemFactory StructureItemFactory { get; }

		/// <summary>Gets the factory of the model's bars and stirrups, as <see cref="StructureItemFactory"/>.</summary>
		GALVENO.StructModel.Structure.IStructureItemFactory RebarFactory { get; }

		/// <summary>Gets the factory that makes the design data of the model's members and keeps it in the model.</summary>
		CI.ProjectData.IMemberDataFactory MemberDataFactory { get; }

		/// <summary>Gets the factory that makes the project data of the model under its design code.</summary>
		CI.ProjectData.ProjectDataClassFactory ProjectDataClassFactory { get; }

		/// <summary>Gets the descriptors of the model's analysis models.</summary>
		IAnalysisModelManager AnalysisModelManagerData { get; }

		/// <summary>Gets the model's dangerous combinations, kept until its results change.</summary>
		GALVENO.StructModel.Loading.DangerousCombiProvider GetDangerousCombiProvider();

		/// <summary>Gets the model's user-defined internal forces, kept until its results change.</summary>
		GALVENO.StructModel.Loading.UserDefinedInternalForcesProvider GetUserDefinedInternalForcesProvider();

		/// <summary>Drops the dangerous combinations found so far.</summary>
		void DisposeDangerousCombiProvider();

		/// <summary>Gets the provider of the model's conversion tables database.</summary>
		ConversionTablesProvider GetConversionTablesProvider();

		/// <summary>Gets the model's containers under their ids (their item types' GUIDs).</summary>
		IDictionary<Guid, IContainer> GetAllData();

		/// <summary>Gets a new storage whose containers hold the model's items, each under its id.</summary>
		IContainerStorage GetAllDataToStorage();

		/// <summary>The model's storage, as 051's ContainerStorageService reads the data model's main container.</summary>
		IContainerStorage MainContainer { get; }
	}
}
