namespace GALVENO.Results
{
	/// <summary>
	/// How the results of a plastic analysis are shown.
	/// </summary>
	public enum PlasticityMode
	{
		Elastic,
		Plastic,
		PlasticityReduce
	}
}
