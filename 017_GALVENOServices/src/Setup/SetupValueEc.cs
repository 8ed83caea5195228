using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A typed setup value of a code with national annexes. Value reads the active annex value
	/// where one is attached; setting it changes the code's own value.
	/// </summary>
	[Serializable]
	public class SetupValueEc<T> : SetupValueBaseEc
	{
		private T value;

		public SetupValueEc(int id, T value) : base(id)
		{
			this.value = value;
		}

		public T Value
		{
			get
			{
				if (this.NadValue != null && this.NadValue.IsActive && this.NadValue.ValueObject is T nad)
				{
					return nad;
				}

				return this.value;
			}

			set
			{
				this.value = value;
			}
		}

		public override object GeneralValueObject
		{
			get { return this.value; }
			set { this.value = (T)value; }
		}
	}
}
