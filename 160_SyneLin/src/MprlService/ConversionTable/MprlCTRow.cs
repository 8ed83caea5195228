namespace SyneLin.MprlService.ConversionTable
{
	/// <summary>
	/// A row of a name conversion table: the expression a name is matched against, how it is
	/// matched, and the mask that gives the other names (several split by ';').
	/// </summary>
	public class MprlCTRow
	{
		public ExpressionType ExprType { get; set; }

		public string Expression { get; set; }

		public string Mask { get; set; }
	}
}
