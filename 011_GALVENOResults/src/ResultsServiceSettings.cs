using CI.ProjectData;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// The settings a check service hands to its results services: the model and the service's
	/// input, the project data, the stored check results and the members' system lengths.
	/// </summary>
	public class ResultsServiceSettings : IResultsServiceSettings
	{
		public IStructuralModel StructuralModel { get; set; }

		/// <summary>The model, under the name that 154's presenter sets.</summary>
		public IStructuralModel StructModel { get => StructuralModel; set => StructuralModel = value; }

		public IServiceInputParam ServiceInputParam { get; set; }

		public ResultsSettings ResultsSettings { get; set; }

		public IProjectData ProjectData { get; set; }

		public ICheckResultStorage CheckResultStorage { get; set; }

		public ISystemLengthProvider SystemLengthProvider { get; set; }

		/// <summary>Which results the check service shows (154's presenter, 125's and 112's view models set it).</summary>
		public CheckResultsSettings CheckResultsSettings { get; set; }
	}
}
