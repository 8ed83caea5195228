namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The kind of a status bar message (051's member module tells that a project was saved).
	/// </summary>
	public enum StatusType
	{
		Info,
	}
}
