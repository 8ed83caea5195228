namespace SyneLin.OpenModel.Loading
{
	public class SelectionItemForResults
	{
		public TypeClassEvaluation TypeClassEvaluation { get; set; }
		public ReferenceElement Item { get; set; }
		public double Coefficient { get; set; }
	}
}
