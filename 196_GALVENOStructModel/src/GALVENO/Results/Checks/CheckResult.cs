namespace GALVENO.Results.Checks
{
	/// <summary>
	/// The outcome of a check. The parts name the same outcome in several ways (Ok, OK, Pass,
	/// Checked ...); those names share one value, so a result set under one name reads the same
	/// under the others.
	/// </summary>
	public enum CheckResult
	{
		/// <summary>The check has not been made (not calculated, not applicable, switched off).</summary>
		NotCalculated = 0,
		NotComputed = NotCalculated,
		Uncalculated = NotCalculated,
		HasNotBeenCalculated = NotCalculated,
		NotYetChecked = NotCalculated,
		NotPerformed = NotCalculated,
		NotDocumented = NotCalculated,
		NotAvailable = NotCalculated,
		NotApplicable = NotCalculated,
		NoCheck = NotCalculated,
		IsDisabled = NotCalculated,
		InputResult = NotCalculated,
		UnSet = NotCalculated,
		UnDefined = NotCalculated,
		NotDefined = NotCalculated,
		None = NotCalculated,
		Nothing = NotCalculated,
		NA = NotCalculated,
		A = NotCalculated,
		equal = NotCalculated,

		/// <summary>The check is satisfied.</summary>
		Ok = 1,
		OK = Ok,
		Pass = Ok,
		Passed = Ok,
		CheckOk = Ok,
		Checked = Ok,
		ExactlyCalculated = Ok,
		AssumptionPassed = Ok,
		Utilization1 = Ok,

		/// <summary>The check is satisfied with a warning or a notice.</summary>
		OkWithWarning = 2,
		OKWarning = OkWithWarning,
		WarningOK = OkWithWarning,
		CheckWarning = OkWithWarning,
		CheckedPartially = OkWithWarning,
		Notice = OkWithWarning,

		/// <summary>The check is not satisfied.</summary>
		Fail = 3,
		Failed = Fail,
		NotOk = Fail,
		NotOK = Fail,
		CheckFailed = Fail,
		Rejected = Fail,
		AssumptionFailed = Fail,

		/// <summary>The check is not satisfied and has a warning too.</summary>
		FailedWarning = 4,

		/// <summary>The check could not be made: the calculation failed.</summary>
		Error = 5,
		CheckCalcError = Error,
		Invalid = Error,

		/// <summary>The check was skipped on purpose: its result is not used.</summary>
		Skipped = 6,
		ignored = Skipped,

		/// <summary>The check is not satisfied at the limit curve of the interaction diagram.</summary>
		NotOKLimitCurve = 7,
	}
}
