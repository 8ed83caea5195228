namespace SyneLin.DRDesignDRModel2DClearSript
{
	/// <summary>
	/// The script execution context's part that stands for the loader of the classes that a script creates its objects from.
	/// </summary>
	public interface IScriptClassesLoader
	{
	}
}
