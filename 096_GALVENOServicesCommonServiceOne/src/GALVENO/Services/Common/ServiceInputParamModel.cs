using System.IO;
using AnalysisModel;
using GALVENO.Results;
using GALVENO.StructModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The names under which 093's BIM import reads a service input (a wizard's resultStructure):
	/// its model, analysis (the project's result manager), results (the analysis model), project
	/// directory, and the loading of an analysis model's results from its place on disk.
	/// </summary>
	public static class ServiceInputParamModel
	{
		extension(IServiceInputParam param)
		{
			public IStructuralModel Model => param.StructuralModel;

			public IProjectResultManager Analysis => param.ProjectResultManager;

			public IAnalysisModel Results => param.AnalysisModel;

			public string ProjectDirectory => param.StructModelWorkingDirectory;

			/// <summary>
			/// The analysis model kept at the path (the descriptor's place under the project's
			/// analysis model folder) becomes the service input's analysis model.
			/// </summary>
			public void LoadAnalysisResultsFrom(FileInfo analysisModelFile)
			{
				param.AnalysisModel = AnalysisModelK2.GetInstance(analysisModelFile.FullName);
			}
		}
	}
}
