using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.NonConformity;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A project of the concrete section check: the storage of its containers, the modeler that
	/// handed the model in, the design code, and the project data held in the storage.
	/// </summary>
	public class SingleCheckProject
	{
		/// <summary>
		/// Initializes a project on the containers of a storage.
		/// </summary>
		/// <param name="containerStorage">The storage of the project's containers.</param>
		/// <param name="rcsModeler">The modeler that hands the model in and lists the functions offered.</param>
		/// <param name="designCode">The design code of the project.</param>
		/// <param name="isStandAloneRcs">True when the check runs as a program of its own.</param>
		public SingleCheckProject(IContainerStorage containerStorage, IRcsModeler rcsModeler, GALVENO.CountryCode designCode, bool isStandAloneRcs)
		{
			this.ContainerStorage = containerStorage;
			this.RcsModeler = rcsModeler;
			this.DesignCode = designCode;
			this.IsStandAloneRcs = isStandAloneRcs;
		}

		/// <summary>Gets the storage of the project's containers.</summary>
		public IContainerStorage ContainerStorage { get; }

		/// <summary>Gets the modeler that handed the model in.</summary>
		public IRcsModeler RcsModeler { get; }

		/// <summary>Gets the design code of the project.</summary>
		public GALVENO.CountryCode DesignCode { get; }

		/// <summary>Gets whether the check runs as a program of its own.</summary>
		public bool IsStandAloneRcs { get; }

		/// <summary>Gets the project data held in the storage.</summary>
		public IProjectData ProjectData => this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();

		/// <summary>Gets the concrete data of the project (code and its setup) held in the storage.</summary>
		public IProjectDataConcrete ProjectDataConcrete => this.ContainerStorage.GetContainer<IProjectDataConcrete>().FirstOrDefault();

		/// <summary>Gets or sets the path and name of the project's file.</summary>
		public string ProjectPathName { get; set; }

		/// <summary>Gets or sets the nonconformities found when the model was imported.</summary>
		public IList<INonConformityIssues> ImportIssues { get; set; }
	}
}
