namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Private is zero, so a set defaults to private.
	/// </summary>
	public enum ConDesignSetType
	{
		Private = 0,
		Idea = 1,
		Company = 2,
	}
}
