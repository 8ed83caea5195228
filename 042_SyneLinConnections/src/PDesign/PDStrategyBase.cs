using CI.ApplicationSettings.PreDesign;

namespace SyneLin.Connections.PDesign
{
	/// <summary>
	/// The base of the pre-design strategies: each works out the design data of one kind of
	/// operation.
	/// </summary>
	public abstract class PDStrategyBase : IPDStrategy
	{
		public abstract IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType);
	}
}
