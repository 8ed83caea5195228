namespace SyneLin.OpenModel.Result
{
	public enum ResultType
	{
		InternalForces,
		Displacements,
		BasicResult,
		Internal,
		Member
	}
}
