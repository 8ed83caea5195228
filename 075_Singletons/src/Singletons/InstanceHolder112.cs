namespace Singletons
{
	/// <summary>Holder of 075's start-up program: what the imported model, its analysis and its project data make.</summary>
	internal static class InstanceHolder112
	{
		internal static object Get(GALVENO.StructModel.IStructuralModel model, AnalysisModel.IAnalysisModel analysisModel, CI.ProjectData.IProjectData projectData)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}

		internal static object Create(GALVENO.StructModel.IStructuralModel model, AnalysisModel.IAnalysisModel analysisModel, CI.ProjectData.IProjectData projectData)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}

		internal static object Invoke(GALVENO.StructModel.IStructuralModel model, AnalysisModel.IAnalysisModel analysisModel, CI.ProjectData.IProjectData projectData)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
