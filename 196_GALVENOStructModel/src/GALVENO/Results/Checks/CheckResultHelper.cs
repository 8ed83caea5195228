namespace GALVENO.Results.Checks
{
	/// <summary>
	/// Reads a check's outcome.
	/// </summary>
	public static class CheckResultHelper
	{
		/// <summary>Whether the check is not satisfied (with or without a warning, or at the limit curve).</summary>
		public static bool IsFailed(CheckResult result)
		{
			return result == CheckResult.Fail || result == CheckResult.FailedWarning || result == CheckResult.NotOKLimitCurve;
		}
	}
}
