using System;
using CI.DataModel;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// One value of a code setup, kept in the setup's values array at its Id: the value itself
	/// (as an object) and the clause of the code it comes from.
	/// </summary>
	[Serializable]
	public abstract class SetupValueBase : PersistentBase
	{
		protected SetupValueBase(int id)
		{
			this.Id = id;
		}

		/// <summary>Index of the value in its setup's values array.</summary>
		public int Id { get; set; }

		/// <summary>Clause of the code the value comes from.</summary>
		public string Clause { get; set; }

		/// <summary>The value the setup uses.</summary>
		public abstract object ValueObject { get; set; }

		/// <summary>A copy of the value, for a copy of its setup (the original's listeners stay the original's).</summary>
		public SetupValueBase Copy()
		{
			return (SetupValueBase)this.Clone();
		}

		/// <summary>True where the other value stands at the same Id and holds an equal value.</summary>
		public bool IsEqual(SetupValueBase other)
		{
			return other != null && other.Id == this.Id && Equals(this.ValueObject, other.ValueObject);
		}
	}
}
