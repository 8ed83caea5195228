namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The pages of the ribbon's backstage (the file menu) that a program can open. OpenPage and
	/// NewPage are the names that some views give the Open and New pages.
	/// </summary>
	public enum BackstagePage
	{
		None = 0,
		Open = 1,
		New = 2,
		Save = 3,
		Info = 4,
		OpenPage = Open,
		NewPage = New,
	}
}
