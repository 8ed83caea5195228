namespace PrideZa.SMemberStore.Tools
{
	/// <summary>
	/// Reads the id of a bar group or stirrup in its reinforced section from the id of the member's
	/// group made from it. The member's group id keeps the section's id in bits 10-23 and the
	/// group's or stirrup's own id in bits 0-9 (a stirrup's also sets bit 30), as the substructure
	/// builder makes them (StructureBuilderTools.GetLongGroupId, GetStirrupId).
	/// </summary>
	public static class CssIdHelper
	{
		private const int CssIdMask = 0x3FF;

		/// <summary>
		/// Returns the id in the section, and sets <paramref name="offset"/> to what the member's id
		/// adds to it (the section's id shifted, and the stirrup's mark).
		/// </summary>
		public static int GetCssId(int memberGroupId, ref int offset)
		{
			int cssId = memberGroupId & CssIdMask;
			offset = memberGroupId - cssId;
			return cssId;
		}
	}
}
