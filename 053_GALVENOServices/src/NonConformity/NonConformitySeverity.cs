namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// How serious a non-conformity is, from the lightest to the gravest: a set of
	/// non-conformities reports the gravest of its items as its extreme severity.
	/// </summary>
	public enum NonConformitySeverity
	{
		None,
		Ok,
		Pass,
		Witness,
		Minor,
		Warning,
		Misinformation,
		MissingLimitValue,
		WrongType,
		Nonconformity,
		NonConform,
		Significant,
		Important,
		Error,
		ErrorWrongResult,
		SolidValueNonConformity,
		Critical,
		Severe,
		Fatal
	}
}
