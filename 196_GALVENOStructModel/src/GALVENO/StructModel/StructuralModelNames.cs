namespace GALVENO.StructModel
{
	/// <summary>
	/// The names under which 051's ProjectService reads a structural model's members and settings.
	/// </summary>
	public static class StructuralModelNames
	{
		extension(IStructuralModel model)
		{
			public StructuralModelMembers Members => new StructuralModelMembers(model);

			public StructuralModelSettings Settings => new StructuralModelSettings(model);
		}
	}
}
