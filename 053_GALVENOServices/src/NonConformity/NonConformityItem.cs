using System;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// A non-conformity as an issue hands it out: the issue kind and the severity it was found with.
	/// </summary>
	public class NonConformityItem : INonConformity
	{
		public NonConformityItem(Guid purpose, NonConformitySeverity severity)
		{
			this.Purpose = purpose;
			this.Severity = severity;
		}

		public Guid Purpose { get; }

		public NonConformitySeverity Severity { get; set; }
	}
}
