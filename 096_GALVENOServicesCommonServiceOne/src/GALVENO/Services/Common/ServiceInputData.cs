using AnalysisModel;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The service input that a program or a project creates; a copy of another input shares its
	/// models and storages, so that the copy's caller can set one of them anew.
	/// </summary>
	public class ServiceInputData : IServiceInputParam
	{
		public ServiceInputData()
		{
		}

		public ServiceInputData(IServiceInputParam source)
		{
			if (source != null)
			{
				Copy(source, this);
			}
		}

		public IStructuralModel StructuralModel { get; set; }

		public IStructuralModel Model => StructuralModel;

		public IAnalysisModel AnalysisModel { get; set; }

		public IProjectData ProjectData { get; set; }

		public ICheckResultStorage CheckResultStorage { get; set; }

		public string StructModelWorkingDirectory { get; set; }

		public string ProjectName { get; set; }

		public IProjectResultManager ProjectResultManager { get; set; }

		public IResultValidationService ResultValidationService { get; set; }

		/// <summary>
		/// Sets every part of the target to the source's, so that holders of the target see the
		/// source's project.
		/// </summary>
		public string Name { get; set; }

		/// <summary>The project's folder: a new project's name is the path it is made in.</summary>
		public string WorkingDir => Name;

		/// <summary>This input holds no log, input or output data of its own, and none in a working directory.</summary>
		public System.IDisposable GetLogProxy() => null;

		public System.IDisposable GetInputData() => null;

		public System.IDisposable GetOutputData() => null;

		public IWorkingDirInputData GetInputDataWD() => null;

		public static void Copy(IServiceInputParam source, IServiceInputParam target)
		{
			target.StructuralModel = source.StructuralModel;
			target.AnalysisModel = source.AnalysisModel;
			target.ProjectData = source.ProjectData;
			target.CheckResultStorage = source.CheckResultStorage;
			target.StructModelWorkingDirectory = source.StructModelWorkingDirectory;
			target.ProjectName = source.ProjectName;
			target.ProjectResultManager = source.ProjectResultManager;
			target.ResultValidationService = source.ResultValidationService;
			target.Name = source.Name;
		}

		public IStructuralModel DataModel => StructuralModel;
	}
}
