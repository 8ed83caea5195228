namespace SyneLin.OpenModel.Loading
{
	public enum LoadProjection
	{
		NotRelevantForLoadProjection,
		ControlledByReferencePoint,
		LoadLength
	}
}
