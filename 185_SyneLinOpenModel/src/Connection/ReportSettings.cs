namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// What a connection report holds, as a client of the connection service asks for it.
	/// </summary>
	public class ReportSettings
	{
		public ReportType ReportType { get; set; }
		public bool Views { get; set; }
		public bool ResultsPictures { get; set; }
		public bool SymbolExplanations { get; set; }
		public bool PlatesDrawings { get; set; }
		public bool TheoreticalBackground { get; set; }
		public ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas Formulas { get; set; }
	}
}
