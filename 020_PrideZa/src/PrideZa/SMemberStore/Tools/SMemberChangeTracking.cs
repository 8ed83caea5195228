namespace PrideZa.SMemberStore.Tools
{
	/// <summary>
	/// The tags under which the store's appliers log what they changed.
	/// </summary>
	public static class SMemberChangeTracking
	{
		/// <summary>A reinforced design member, or what lies in it, was changed.</summary>
		public const string c_MemberChangeTag = "Member";
	}
}
