namespace SyneLin.OpenModel.Result
{
	public enum ResultType
	{
		InternalForces,
		Displacements,
		BasicResult,
		Member,

		/// <summary>The internal forces, under the name that the Revit link (138) gives them; the results' reader
		/// (035's ResultsToSMCreator) takes only <see cref="InternalForces"/> as members' forces.</summary>
		Internal = InternalForces
	}
}
