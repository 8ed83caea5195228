namespace SyneLin.LTools
{
	/// <summary>
	/// The settings a program hands to the licence tools (licence type, disabled and custom
	/// modules, dialog, key address); each program has its own class of them.
	/// </summary>
	internal interface IConfig
	{
	}
}
