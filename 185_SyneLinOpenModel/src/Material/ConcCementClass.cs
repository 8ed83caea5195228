namespace SyneLin.OpenModel.Material
{
	public enum ConcCementClass
	{
		R,
		N,
		S
	}
}
