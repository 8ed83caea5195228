namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// A kind of non-conformity: its text and severity; it hands out the non-conformity it stands for.
	/// </summary>
	public interface INonConformityIssue
	{
		/// <summary>Gets the text that tells the user what is wrong.</summary>
		string Description { get; }

		/// <summary>Gets or sets how serious the issue is.</summary>
		NonConformitySeverity Severity { get; set; }

		/// <summary>Gets the non-conformity this issue stands for.</summary>
		INonConformity GetNonConformity();
	}
}
