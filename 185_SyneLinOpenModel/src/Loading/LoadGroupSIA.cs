namespace SyneLin.OpenModel.Loading
{
	public class LoadGroupSIA : LoadGroup
	{

	}
}
