using System;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// Base of the issue kinds: each kind is known by the Guid of its class (GetMyGuid), sets its
	/// severity in its constructor and gives its text.
	/// </summary>
	public abstract class NonConformityIssue : INonConformityIssue
	{
		public NonConformitySeverity Severity { get; set; }

		/// <summary>Gets or sets the text; the issue kinds with a fixed text override the getter.</summary>
		public virtual string Description { get; set; }

		/// <summary>Gets the Guid of the issue kind (the Guid attribute of its class).</summary>
		public Guid Id => this.GetMyGuid();

		public INonConformity GetNonConformity()
		{
			return new NonConformityItem(this.Id, this.Severity);
		}

		public override string ToString()
		{
			return this.Description;
		}

		/// <summary>Gets the Guid of the most derived issue class.</summary>
		protected abstract Guid GetMyGuid();
	}
}
