namespace SyneLin.DRDesignDRModel2DClearSript
{
	/// <summary>
	/// The script execution context's part that stands for the control of the results that a script reads.
	/// </summary>
	public interface IScriptResultControl
	{
	}
}
