namespace SyneLin.OpenModel.Connection
{
	public class IdeaSMemberImportSettings : IdeaConImportSettings
	{

	}
}
