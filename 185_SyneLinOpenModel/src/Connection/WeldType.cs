namespace SyneLin.OpenModel.Connection
{
	public enum WeldType
	{
		NotSpecified,
		Fillet,
		DoubleFillet,
		KFillet,
		Bevel,
		BevelGroove,
		Square,
		PlugWeld,
		PartialJointPenetrationWeld
	}
}
