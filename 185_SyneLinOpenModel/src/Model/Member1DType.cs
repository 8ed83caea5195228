namespace SyneLin.OpenModel.Model
{
	public enum Member1DType
	{
		Beam,
		Column,
		Rigid,
		Truss
	}
}
