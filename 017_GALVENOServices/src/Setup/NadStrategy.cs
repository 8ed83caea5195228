using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A national annex of a code setup: the annex values that the setup attaches to its own values
	/// of the same Id when the strategy is set.
	/// </summary>
	[Serializable]
	public abstract class NadStrategy
	{
		protected NadValueBase[] values;

		/// <summary>The annex this strategy gives the values of.</summary>
		public abstract NationalAnnexCode AnnexCode { get; }

		public NadValueBase[] Values
		{
			get { return this.values ?? new NadValueBase[0]; }
		}

		/// <summary>Sets every annex value back to the annex's own.</summary>
		public abstract void RestoreValues();

		/// <summary>Checks the values and mends those out of their bounds.</summary>
		public abstract void CheckValues();
	}
}
