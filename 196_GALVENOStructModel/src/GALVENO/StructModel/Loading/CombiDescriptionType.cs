namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// What kind of combination a combination description stands for.
	/// </summary>
	public enum CombiDescriptionType
	{
		Default,
		Envelope,
		LoadCaseEnv,
		PrestressCombination
	}
}
