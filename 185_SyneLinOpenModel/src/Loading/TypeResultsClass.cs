namespace SyneLin.OpenModel.Loading
{
	public enum TypeResultsClass
	{
		LoadCase,
		Combination,
		ResultsClass,
		Connection,
		Envelope,
		Superposition,
		ULS_DesignFormat,
		ULS_DesignFormatAccidental,
		ULS_DesignFormatFatigue,
		ULS_DesignFormatFire,
		SLS_Characteristics,
		SLS_Frequent,
		SLS_QuasiPermanent,
		DEFORMATION_Characteristics,
		eLcom_ULS,
		eLcom_CHAR,
		eLcom_SENS,
		eLcom_frequent,
		eLcom_SLS_frequent,
		eLcom_quasiPerm
	}
}
