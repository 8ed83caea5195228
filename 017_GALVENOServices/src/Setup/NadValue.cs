using System;

namespace GALVENO.Services.Setup
{
	/// <summary>A typed national annex value.</summary>
	[Serializable]
	public class NadValue<T> : NadValueBase
	{
		public NadValue(int id, T value) : base(id)
		{
			this.Value = value;
		}

		public T Value { get; set; }

		public override object ValueObject
		{
			get { return this.Value; }
			set { this.Value = (T)value; }
		}

		public override Type ValueType => typeof(T);
	}
}
