namespace SyneLin.OpenModel.Loading
{
	public enum LoadCaseType
	{
		Undefined,
		Permanent,
		Variable,
		Accidental,
		Nonlinear,
		Static,
		Other,
		ULS,
		LC,
		TYPE_LIVE,
		TYPE_LIVE_SNOW,
		MovingLoad_LoadCaseType
	}
}
