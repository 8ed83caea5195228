namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// The steel service's hidden strings of its control settings, addressed by their offset in its
	/// string table (DomainTree). It decodes nothing: a string is given as its key ("#245").
	/// </summary>
	internal static class AssistantDesigner
	{
		internal static string PublishDrive(int offset)
		{
			return "#" + offset;
		}
	}
}
