namespace SyneLin.OpenModel.Loading
{
	public enum LoadCaseSubType
	{
		NoDefinedCaseType,
		Live,
		Dead,
		Permanent,
		PermanentDeadAndCranes,
		OtherPermanent,
		Imposed,
		Snow,
		SnowLoad,
		Wind,
		WindLoad,
		Temperature,
		Seismic,
		Accidental,
		Fatique,
		Pressure,
		Creep,
		Prestress,
		Imperfection,
		Support,
		OtherTemporary,
		UserDefined
	}
}
