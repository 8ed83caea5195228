namespace SyneLin.OpenModel.Loading
{
	public enum TypeOfCombiEC
	{
		ULS,
		SLS_Char,
		SLS_Freq,
		SLS_Quas,
		Accidental,
		ULS_CLS_12_CA2
	}
}
