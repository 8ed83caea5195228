namespace PrideZa.SMember
{
	using SyneLin;
	using SyneLin.WsBase;

	/// <summary>
	/// The member app's user modes: a mode is on when its bit is set in the program's user mode
	/// (<see cref="SharedAppData.AppUserMode"/>).
	/// </summary>
	public static class UserModeService
	{
		public static bool HasMode(AppUserModeType mode)
		{
			return SharedAppData.IsAppUserMode(mode);
		}
	}
}
