namespace SyneLin.OpenModel.Connection
{
	public enum CutMethod
	{
		Bisector,
		Surface,
		SurfaceOnce,
		Orthogonal,
		ModifyObject,
		Automatic,
		PlaneCut
	}
}
