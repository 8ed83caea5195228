namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Opens in the store a project that was read from its folder (051's member module, when the app
	/// starts with a project): the project's open and the substructure shown first, which the member
	/// reducers apply as the open followed by the choice of that substructure.
	/// </summary>
	public sealed class OpenProjectFromJsonAction : ProjectAction
	{
		public OpenProjectFromJsonAction(OpenProjectAction project, OpenProjectOptions options)
		{
			Project = project;
			Options = options;
		}

		public OpenProjectAction Project { get; }

		public OpenProjectOptions Options { get; }

		public override string ToString()
		{
			return $"[OpenProjectFromJson] {Project?.ProjectData?.ProjectLocation?.ProjectName} {Options?.SubStructureId}";
		}
	}
}
