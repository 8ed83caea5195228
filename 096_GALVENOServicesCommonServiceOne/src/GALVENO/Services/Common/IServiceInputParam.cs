using AnalysisModel;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// What a service is given to work on: the structural model, its analysis model, the project
	/// data, the storage of check results, and the project's working directory and name.
	/// </summary>
	public interface IServiceInputParam
	{
		IStructuralModel StructuralModel { get; set; }

		/// <summary>The structural model (<see cref="StructuralModel"/>).</summary>
		IStructuralModel Model { get; }

		IAnalysisModel AnalysisModel { get; set; }

		IProjectData ProjectData { get; set; }

		ICheckResultStorage CheckResultStorage { get; set; }

		/// <summary>Gets or sets the directory the structural model's files are kept in.</summary>
		string StructModelWorkingDirectory { get; set; }

		string ProjectName { get; set; }

		/// <summary>Gets or sets the project's analysis models and their solvers' results.</summary>
		IProjectResultManager ProjectResultManager { get; set; }

		/// <summary>Gets or sets the service that removes the results a change makes out of date.</summary>
		IResultValidationService ResultValidationService { get; set; }

		// What 075's start-up controller reads of a project's input: its name (the project's folder
		// while it is new) and the data it releases or saves when a new project fails.
		string Name { get; set; }

		System.IDisposable GetLogProxy();

		System.IDisposable GetInputData();

		System.IDisposable GetOutputData();

		IWorkingDirInputData GetInputDataWD();

		/// <summary>The structural model, as 051's ContainerStorageService reads the project's data model.</summary>
		IStructuralModel DataModel { get; }
	}
}
