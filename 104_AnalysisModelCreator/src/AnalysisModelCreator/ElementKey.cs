namespace AnalysisModelCreator
{
	/// <summary>
	/// The key of a physical type of 1D elements: the section that the elements take and the
	/// imperfection record over them (null for none). Elements of one key share a physical type.
	/// </summary>
	public class ElementKey
	{
		public ElementKey(object section, StructuralAnalysisDispatch.ImperfectionRecord imperfection)
		{
			Section = section;
			Imperfection = imperfection;
		}

		public object Section { get; }

		public StructuralAnalysisDispatch.ImperfectionRecord Imperfection { get; }
	}
}
