namespace AnalysisModel
{
	/// <summary>
	/// The degrees of freedom of a node that an element takes, as the solver's code of them.
	/// </summary>
	public class DegreeOfFreedom
	{
		public DegreeOfFreedom(int code)
		{
			Code = code;
		}

		public int Code { get; }
	}
}
