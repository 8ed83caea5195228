namespace SyneLin.OpenModel.Loading
{
	public enum TypeOfCombiEC
	{
		ULS,
		Accidental,
		ULS_CLS_12_CA2
	}
}
