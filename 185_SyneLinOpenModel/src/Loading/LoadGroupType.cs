namespace SyneLin.OpenModel.Loading
{
	public enum LoadGroupType
	{
		Undefined,
		Permanent,
		Variable,
		Accidental,
		Seismic,
		SeismicPermanent,
		StaticLoad,
		SingleValue,
		Simulation,
		Other
	}
}
