namespace SyneLin.OpenModel.Geometry3D
{
	public class CoordSystemByZup : CoordSystem
	{

	}
}
