namespace PrideZa.BimApi.ModelIntegration
{
	/// <summary>
	/// The settings of an import into the structural model that 085's <c>ImportTools.RunImporter</c> hands
	/// to the importer program: written as XML into the file that its <c>-options</c> argument names. No
	/// caller in the tree reads or sets a setting of it, so it carries none.
	/// </summary>
	public class ImportToIDSetup
	{
	}
}
