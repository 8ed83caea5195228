namespace PrideZa.Translation.Access
{
	/// <summary>
	/// Texts of the sign-in and licence access, read by name from the translation resources (a
	/// missing one comes back as its name).
	/// </summary>
	public static class IdeaAccessScope
	{
		public static class Messages
		{
			public static string NotAuthorizedPleaseLogIn()
			{
				return Resources.ResourceManager.GetString("NotAuthorizedPleaseLogIn", Resources.Culture);
			}
		}
	}
}
