namespace SyneLin.DRDesignDRModel2DClearSript
{
	/// <summary>
	/// The script execution context's part that stands for the console that a script writes its messages to.
	/// </summary>
	public interface IScriptConsole
	{
	}
}
