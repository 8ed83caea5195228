namespace SyneLin.OpenModel.Concrete
{
	public class StagedCheckSection : CheckSection
	{

	}
}
