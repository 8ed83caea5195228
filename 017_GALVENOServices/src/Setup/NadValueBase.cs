using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A national annex's value for the setup value of the same Id. It replaces the code's value
	/// while it is active.
	/// </summary>
	[Serializable]
	public abstract class NadValueBase
	{
		protected NadValueBase(int id)
		{
			this.Id = id;
			this.IsActive = true;
		}

		/// <summary>Id of the setup value the annex value replaces.</summary>
		public int Id { get; set; }

		/// <summary>Whether the annex value is used in place of the code's value.</summary>
		public bool IsActive { get; set; }

		public abstract object ValueObject { get; set; }

		/// <summary>The type the annex value is held as.</summary>
		public abstract Type ValueType { get; }
	}
}
