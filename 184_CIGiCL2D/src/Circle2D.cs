namespace CI.GiCL2D
{
	public class Circle2D
	{
	}
}
