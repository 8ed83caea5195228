namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeOfSLSCalculation
	{
		ElasticalCalculation,
		ShortAndLongTerm,
		OnlyShortTerm,
		OnlyLongTerm,
		NonSpecific,
		Everything,
		Short,
		Long,
		Full,
	}
}
