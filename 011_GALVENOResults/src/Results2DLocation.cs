namespace GALVENO.Results
{
	/// <summary>
	/// Where on a 2D member or element the results are taken.
	/// </summary>
	public enum Results2DLocation
	{
		Nodes,
		NodesPerElement,
		Centers,
		Members,
		Elements,
		ElementCorner,
		Integration,
		Top,
		TopCenter,
		Bottom,
		BottomCenter,
		Average,
		ResultsPlate,
		ResultsMidLocation
	}
}
