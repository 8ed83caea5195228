using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The tendon designer's project: the structural model and project data that the host hands
	/// in, and the modeler that calculates them.
	/// </summary>
	public class TendonDesignerProject
	{
		/// <summary>
		/// Initializes a project on the host's model.
		/// </summary>
		/// <param name="serviceInputParam">The structural model, project data and name from the host.</param>
		/// <param name="modeler">The host's modeler that calculates the model and reads its results.</param>
		public TendonDesignerProject(IServiceInputParam serviceInputParam, IModeler modeler)
		{
			this.ServiceInputParam = serviceInputParam;
			this.Modeler = modeler;
			this.Name = serviceInputParam.ProjectName;
			this.FemCalcManager = new FEMCalculationManager(this);
		}

		/// <summary>Gets the model, project data and results storage of the project.</summary>
		public IServiceInputParam ServiceInputParam { get; }

		/// <summary>Gets the structural model.</summary>
		public IStructuralModel StructuralModel => this.ServiceInputParam.StructuralModel;

		/// <summary>Gets the storage of the model's containers.</summary>
		public IContainerStorage ContainerStorage => this.StructuralModel.ContainerStorage;

		/// <summary>Gets the project data.</summary>
		public IProjectData ProjectData => this.ServiceInputParam.ProjectData;

		/// <summary>Gets the concrete data of the project (code and its setup), held in the model's storage.</summary>
		public IProjectDataConcrete ProjectConcreteCalcData => this.ContainerStorage.GetContainer<IProjectDataConcrete>().FirstOrDefault();

		/// <summary>Gets the prestress setup of the project (how finely its tendons are divided), held in the model's storage; a model that holds none gets the default one there.</summary>
		public GALVENO.Services.Setup.Prestress.IPrestressSetup PrestressSetup => this.ContainerStorage.GetContainer<GALVENO.Services.Setup.Prestress.IPrestressSetup>().FirstOrDefault() ?? new GALVENO.Services.Setup.Prestress.PrestressSetupClassFactory(this.ContainerStorage).CreatePrestressSetup();

		/// <summary>Gets the modeler that calculates the model.</summary>
		public IModeler Modeler { get; }

		/// <summary>Gets or sets the name of the project.</summary>
		public string Name { get; set; }

		/// <summary>Gets or sets the nonconformities found when the model was imported.</summary>
		public IList<INonConformityIssue> ImportIssues { get; set; }

		/// <summary>Gets the results of the design members and their check positions.</summary>
		public DesignMembersResult DesignMembersResult { get; } = new DesignMembersResult();

		/// <summary>Gets the manager that knows which load cases the modeler has calculated.</summary>
		public FEMCalculationManager FemCalcManager { get; }

		/// <summary>Gets the model's load case of the pretensioning, if it has one.</summary>
		public GALVENO.StructModel.Loading.ILoadCase LcpPretensioned => this.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().FirstOrDefault(lc => lc.IsPermanentPrestressingPretensioned);

		/// <summary>Gets the model's load case of the post-tensioning, if it has one.</summary>
		public GALVENO.StructModel.Loading.ILoadCase LcpPosttensioned => this.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().FirstOrDefault(lc => lc.IsPermanentPrestressingPosttensioned);
	}
}
