namespace PlugIn.TendonService.Design.DataContract
{
	/// <summary>
	/// The flange, or the centre, of the member's section that an LTB restraint holds.
	/// </summary>
	public enum LTBRestraintOrientation
	{
		Top,
		Bottom,
		Both,
		Centre,
	}
}
