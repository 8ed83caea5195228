namespace PrideZa.Common.Tools
{

	/// <summary>
	/// Interface for creating systems resources that are different in terms of diffent framework.
	/// </summary>
	public interface ISystemResourcesFactory
	{
		ITimer CreateTimer();
	}
}
