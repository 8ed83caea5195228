namespace SyneLin.OpenModel.Material
{
	public enum ConcDiagramType
	{
		EC2,
		Parabolic,
		BilinearNoD,
		ConstantNoD,
		UserDefined
	}
}
