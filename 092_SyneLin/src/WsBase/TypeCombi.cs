namespace SyneLin.WsBase
{
	/// <summary>
	/// How a combination of the load tree combines its items (the model's TypeLinEnv).
	/// </summary>
	public enum TypeCombi
	{
		Linear,
		Envelope,
		EnvelopeMaximum,
		Diagram,
	}
}
