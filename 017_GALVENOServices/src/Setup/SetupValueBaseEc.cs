using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A setup value of a code with national annexes: the code's own value and, while a national
	/// annex strategy gives one for this Id, the annex value that replaces it when it is active.
	/// </summary>
	[Serializable]
	public abstract class SetupValueBaseEc : SetupValueBase
	{
		protected SetupValueBaseEc(int id) : base(id)
		{
		}

		/// <summary>The annex value attached to this value; null where the annex gives none.</summary>
		public NadValueBase NadValue { get; set; }

		/// <summary>The code's own value, whatever the annex says.</summary>
		public abstract object GeneralValueObject { get; set; }

		/// <summary>The annex's value while one is attached and active, else the code's own value.</summary>
		public override object ValueObject
		{
			get { return this.NadValue != null && this.NadValue.IsActive ? this.NadValue.ValueObject : this.GeneralValueObject; }
			set { this.GeneralValueObject = value; }
		}

		/// <summary>Whether an annex value is attached and active, so that it is the value in force.</summary>
		public bool IsNad
		{
			get { return this.NadValue != null && this.NadValue.IsActive; }
		}

		/// <summary>Attaches the annex value (null: detaches it).</summary>
		public void SetNadValue(NadValueBase nadValue)
		{
			this.NadValue = nadValue;
			this.NotifyAllChanges();
		}
	}
}
