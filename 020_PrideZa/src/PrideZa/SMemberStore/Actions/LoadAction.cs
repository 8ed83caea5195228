namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Base of the actions that change the load cases and the loads in them.
	/// </summary>
	public abstract class LoadAction : IChangeModelAction
	{
	}
}
