namespace CI.DataModel
{
	/// <summary>
	/// The model that a service builds and shows; a service's model also implements the
	/// interfaces of its parent service.
	/// </summary>
	public interface IModel
	{
	}
}
