namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// One detailing rule a connector or weld breaks: the rule, the limit it broke and the
	/// element it was measured to.
	/// </summary>
	public class DetailingErrorInfo
	{
		public DetailingError DetailingError { get; set; }

		public double? ConstraintValue { get; set; }

		public int TargetElementId { get; set; }

		public string TargetElementName { get; set; }
	}
}
