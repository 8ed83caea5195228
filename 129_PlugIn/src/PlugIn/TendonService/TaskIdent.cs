namespace PlugIn.TendonService
{
	/// <summary>
	/// The tasks of the tendon service and its client: the structure, the tendon (design) task the
	/// plug-in adds, and the connection design; their names also head the service's transaction
	/// ids.
	/// </summary>
	public enum TaskIdent
	{
		MainStructure,
		Steel,
		ConnectDesign,
	}
}
