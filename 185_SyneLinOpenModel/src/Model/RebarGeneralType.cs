namespace SyneLin.OpenModel.Model
{
	public enum RebarGeneralType
	{
		MainReinforcement,
		Stirrups,
		Stirrup,
		Other
	}
}
