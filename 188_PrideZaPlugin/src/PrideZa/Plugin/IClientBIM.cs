namespace PrideZa.Plugin
{
	/// <summary>
	/// The application's service that the hosting hands the link to, once the link is connected.
	/// </summary>
	public interface IClientBIM<T>
		where T : class
	{
		T BIM { get; set; }
	}
}
