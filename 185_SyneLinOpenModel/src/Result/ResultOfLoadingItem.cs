namespace SyneLin.OpenModel.Result
{
	public class ResultOfLoadingItem
	{
		public double Coefficient { get; set; }
	}
}
