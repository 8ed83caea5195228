namespace SyneLin.OpenModel.Connection
{
	public enum CutMethod
	{
		Surface,
		SurfaceOnce,
		Orthogonal,
		ModifyObject,
		Automatic,
		PlaneCut
	}
}
