namespace PrideZa
{
	/// <summary>
	/// Makes the library entity repositories (materials, sections, bolts) that a project opens
	/// with; the modules get it from the container and hand it on to their stores and services.
	/// </summary>
	public interface ILibEntityReposFactory
	{
	}
}
