namespace SyneLin.OpenModel
{
	/// <summary>
	/// Base of every object of the open model.
	/// </summary>
	public class OpenObject
	{
	}
}
