namespace CI.ProjectData
{
	/// <summary>
	/// The part of an application's state that is saved with the project.
	/// </summary>
	public interface IAppStatePersistent
	{
	}
}
