using System;
using CI.DataModel;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// Base of the code setups: the setup's values in an array indexed by the setup's value ids,
	/// read and written by the typed GetValue and SetValue of each setup, and the setup's
	/// non-conformities.
	/// </summary>
	[Serializable]
	public abstract class CalculationSetup : ElementBase, ICalculationSetup
	{
		protected SetupValueBase[] values;

		/// <summary>The setup's values, each at its id.</summary>
		public SetupValueBase[] ValuesArray
		{
			get { return this.values; }
		}

		/// <summary>The non-conformities the checks of this setup may report.</summary>
		public INonConformitySetup NonConformity { get; set; }

		/// <summary>Sets every value back to the code's default.</summary>
		public abstract void RestoreValues();

		/// <summary>Checks the values and mends those out of their bounds.</summary>
		public abstract void CheckValues();

		/// <summary>False where the licence does not allow the chosen annex (the setup then falls back).</summary>
		public abstract bool TestAnnexLicences();

		public abstract void UpdateConcreteSetup(object projectData, object projectDataService);

		/// <summary>A copy with copies of the values, so that changing one setup leaves the other.</summary>
		public override object Clone()
		{
			CalculationSetup copy = (CalculationSetup)base.Clone();
			if (this.values != null)
			{
				copy.values = (SetupValueBase[])this.values.Clone();
				for (int i = 0; i < copy.values.Length; i++)
				{
					copy.values[i] = this.values[i]?.Copy();
				}
			}

			return copy;
		}

		// The setups of codes with national annexes (SetupValueEc) override these; a setup of plain
		// values (SetupValue) reads and writes them here, and a change notifies the setup.
		protected virtual void GetValue(int inx, out bool value) => this.GetValue<bool>(inx, out value);

		protected virtual void SetValue(int inx, bool value) => this.SetValue<bool>(inx, value);

		protected virtual void GetValue(int inx, out short value) => this.GetValue<short>(inx, out value);

		protected virtual void SetValue(int inx, short value) => this.SetValue<short>(inx, value);

		protected virtual void GetValue(int inx, out int value) => this.GetValue<int>(inx, out value);

		protected virtual void SetValue(int inx, int value) => this.SetValue<int>(inx, value);

		protected virtual void GetValue(int inx, out long value) => this.GetValue<long>(inx, out value);

		protected virtual void SetValue(int inx, long value) => this.SetValue<long>(inx, value);

		protected virtual void GetValue(int inx, out float value) => this.GetValue<float>(inx, out value);

		protected virtual void SetValue(int inx, float value) => this.SetValue<float>(inx, value);

		protected virtual void GetValue(int inx, out double value) => this.GetValue<double>(inx, out value);

		protected virtual void SetValue(int inx, double value) => this.SetValue<double>(inx, value);

		protected virtual void GetValue<T>(int inx, out T value)
		{
			value = ((SetupValue<T>)this.values[inx]).Value;
		}

		protected virtual void SetValue<T>(int inx, T value)
		{
			((SetupValue<T>)this.values[inx]).Value = value;
			this.NotifyAllChanges();
		}
	}
}
