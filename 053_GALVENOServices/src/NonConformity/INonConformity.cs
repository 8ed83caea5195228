using System;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// One non-conformity found by a check: the purpose names the kind of issue (its type Guid),
	/// the setup's catalogue gives its text.
	/// </summary>
	public interface INonConformity
	{
		/// <summary>Gets the Guid of the issue kind.</summary>
		Guid Purpose { get; }

		/// <summary>Gets or sets how serious this non-conformity is.</summary>
		NonConformitySeverity Severity { get; set; }
	}
}
