namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Whether and how a load is projected.
	/// </summary>
	public enum LoadProjection
	{
		True,
		NotRelevantForLoadProjection,
		ControlledByReferencePoint,
		LoadLength,
		LocalXY,
	}
}
