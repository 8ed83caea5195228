using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A typed setup value of a code without national annexes (SIA): the code's own value.
	/// </summary>
	[Serializable]
	public class SetupValue<T> : SetupValueBase
	{
		public SetupValue(int id, T value) : base(id)
		{
			this.Value = value;
		}

		public T Value { get; set; }

		public override object ValueObject
		{
			get { return this.Value; }
			set { this.Value = (T)value; }
		}
	}
}
