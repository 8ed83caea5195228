namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum ReinforcementAttribute
	{
		ReinforcementMainHorizont,
		ReinforcementSecondVert,
	}
}
