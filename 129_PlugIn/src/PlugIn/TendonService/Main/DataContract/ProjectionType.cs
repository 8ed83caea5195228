namespace PlugIn.TendonService.Main.DataContract
{
	/// <summary>The projection the tendon client draws the design member in.</summary>
	public enum ProjectionType
	{
		XV,
	}
}
