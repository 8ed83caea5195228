namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum InputValue
	{
		Calculated,
		UserInput,
		FromBIM,
		FromISA,
		Defined,
		Initialization,
		Value,
		Basic,
		Imported,
		Import,
		User,
		CalculatedFromSupport,
		CalculatedFromFem,
		NoWarning,
		Warning,
		bFromSetup,
		UserValue,
		Advanced,
		ImperfectionOn,
	}
}
