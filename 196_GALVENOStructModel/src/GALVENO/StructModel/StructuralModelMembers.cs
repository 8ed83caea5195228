namespace GALVENO.StructModel
{
	/// <summary>
	/// The members of a structural model as its containers give them (051's ProjectService
	/// invalidates them after design or 1D members changed: the containers are read again).
	/// </summary>
	public sealed class StructuralModelMembers
	{
		private readonly IStructuralModel model;

		public StructuralModelMembers(IStructuralModel model)
		{
			this.model = model;
		}

		public void Invalidate()
		{
			model.Refresh();
		}
	}
}
