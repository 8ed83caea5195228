namespace SyneLin.Common
{
	/// <summary>
	/// Kind of report a module writes: the whole document, one of its shortened forms, a bill of
	/// material, or a module's own special report.
	/// </summary>
	public enum TypeReport
	{
		Default,
		General,
		Brief,
		OnePage,
		SmallDetail,
		Detail,
		Detailed,
		CompleteReport,
		Totals,
		ResultTable,
		Bom,
		BomOnly,
		BoltedbeamtoColumnConnection,
		RBeam,
		IDEAWarningsOnly
	}
}
