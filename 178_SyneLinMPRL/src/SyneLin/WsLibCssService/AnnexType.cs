namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The form of the annex (the appended report part) a project asks for; None adds none.
	/// </summary>
	public enum AnnexType
	{
		None,
		Abbreviated,
		Basic,
		Burgler,
		Concise,
		Longhand,
		Protocol,
		ProtocolConfig,
		Short,
		Slab,
		Extended,

		// The national annexes under which the bracket's code setup items are chosen (ConSetupFactory).
		NL,
		BE,
		SG,
		PL,
		DE,
		AT
	}
}
