namespace SyneLin.OpenModel.Model
{
	public interface IBeamProperties
	{

	}
}
