namespace SyneLin
{
	/// <summary>
	/// The user modes a program runs in: each is a bit of the program's user mode
	/// (<c>SharedAppData.AppUserMode</c>), tested with <c>IsAppUserMode</c>; a mode is on when its
	/// bit is set.
	/// </summary>
	public enum AppUserModeType
	{
		UserStd = 1 << 0,
		AdvancedUser = 1 << 1,
		Expert = 1 << 2,
		Teacher = 1 << 3,
		ReadOnly = 1 << 4,
		NoDesign = 1 << 5,
		WizardMode = 1 << 6,
		FavoriteWizard = 1 << 7,
		Custom = 1 << 8,
		CustomEverithing = 1 << 9,
		Developer = 1 << 10,
		Dev = 1 << 11,
		DeveloperIdea = 1 << 12,
		Development = 1 << 13,
		Diagnostics = 1 << 14,
		calibration = 1 << 15,
		WriteBitmapTest = 1 << 16,
		ShowEntitiInfoInSnapshotMenu = 1 << 17,
		DesignServer = 1 << 18,
		AuOnline = 1 << 19,
		ConOperator = 1 << 20,
		Donymous = 1 << 21,
		PrideZa = 1 << 22,
	}
}
