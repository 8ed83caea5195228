namespace GALVENO.UI.Services.ServiceOne
{
	/// <summary>
	/// The page the steel check's window shows (its navigator's states): the tools' ribbon groups
	/// and the view model's windows follow it.
	/// </summary>
	public enum ServiceOneState
	{
		ProjectData,
		ListOfBeams,
		ListOfCSS,
		CombiList,
		DesignOption,
		BucklingLength,
		BckRestraints,
		BckSegments,
		LTBRestraints,
		LTBSegments,
		Notches,
		WebOpenings,
		Member1DInternalForces,
		Deformations,
		LinearStress,
		SWCCSteelCheck,
		Autodesign,
		GroupSummary,
		SummaryReport,
		SummaryReportAll,
		BriefReport,
		DetailedReport,
		DetailedReportAll,
		ReportSettings,
	}
}
