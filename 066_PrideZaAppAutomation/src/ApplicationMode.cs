using System;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// How an application was started: by a user, by a test run, as a plug-in or embedded in
	/// another program, as a viewer, or as an editor of a model or its submodel. The modes combine.
	/// </summary>
	[Flags]
	public enum ApplicationMode
	{
		User = 0,
		Test = 1,
		Plugin = 2,
		CoCo = 4,
		EmbededApp = 8,
		VIEW = 16,
		WebVIEW = 32,
		Editor = 64,
		EditorAndDesign = 128,
		EditSubmodel = 256,
		EditSubmodelWorkspace = 512
	}
}
