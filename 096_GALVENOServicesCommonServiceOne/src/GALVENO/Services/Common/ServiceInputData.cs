using AnalysisModel;
using CI.ProjectData;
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
				this.StructuralModel = source.StructuralModel;
				this.AnalysisModel = source.AnalysisModel;
				this.ProjectData = source.ProjectData;
				this.CheckResultStorage = source.CheckResultStorage;
				this.StructModelWorkingDirectory = source.StructModelWorkingDirectory;
				this.ProjectName = source.ProjectName;
			}
		}

		public IStructuralModel StructuralModel { get; set; }

		public IAnalysisModel AnalysisModel { get; set; }

		public IProjectData ProjectData { get; set; }

		public ICheckResultStorage CheckResultStorage { get; set; }

		public string StructModelWorkingDirectory { get; set; }

		public string ProjectName { get; set; }
	}
}
