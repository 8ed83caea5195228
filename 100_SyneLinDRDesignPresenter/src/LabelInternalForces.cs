namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// What the labels of the internal forces show, by the drawing setup's label kind (0: the value).
	/// </summary>
	public enum LabelInternalForces
	{
		/// <summary>The value of the force.</summary>
		Value,
	}
}
