namespace GALVENO.Services.Common
{
	/// <summary>
	/// The setup of imports into the structural model that the start-up program's preferences edit.
	/// </summary>
	public interface IImportToIDSetup
	{
	}
}
