using SyneLin;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Opens in the store a project that was read from its folder (051's member module, when the app
	/// starts with a project): the project and how to open it.
	/// </summary>
	public sealed class OpenProjectFromJsonAction : ProjectAction
	{
		public OpenProjectFromJsonAction(IIdeaProject project, OpenProjectOptions options)
		{
			Project = project;
			Options = options;
		}

		public IIdeaProject Project { get; }

		public OpenProjectOptions Options { get; }

		public override string ToString()
		{
			return $"[OpenProjectFromJson] {Project?.ProjectLocation?.ProjectName} {Options?.SubStructureId}";
		}
	}
}
