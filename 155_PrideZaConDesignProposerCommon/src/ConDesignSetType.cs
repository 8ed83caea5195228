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

		// The names that 091's design-set dialogs give the same kinds.
		IdeaSet = Idea,
		Internal = Private,
		DefaultPrivateSet = Private,
		External = Company,
		DefaultCompanySet = Company,
	}
}
