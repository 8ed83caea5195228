namespace PrideZa.License.Tools
{
	/// <summary>
	/// The current user's id under the name that 115's hardware id getter asks for it by.
	/// </summary>
	public static class IUserInformationGetterExtension
	{
		/// <summary>
		/// The id of the current user's registry hive: the user's security id (<see cref="IUserInformationGetter.GetCurrentUserSid"/>).
		/// </summary>
		public static string GetUserRegistryId(this IUserInformationGetter userInformationGetter)
		{
			return userInformationGetter.GetCurrentUserSid();
		}
	}
}
