namespace SyneLin.OpenModel.Concrete
{
	public class StandardCheckSection : CheckSection
	{

	}
}
