/*
 * Keeps six double factors for steel design as typed slots in the inherited values array, each
 * slot found by its SetupValue index. InitValues, called from the constructor and from
 * RestoreValues, replaces every slot with a fresh default. The Structural_Fi and Weld_Fiw
 * properties reach their slots through the typed GetValue and SetValue overrides. Every setter
 * finishes with a setup-wide NotifyAllChanges.
 */
namespace GALVENO.Services.Setup.Steel.RUS
{
	public class SteelSetupRUS : CalculationSetup, ISteelSetupRUS
	{
		#region History
		private enum History
		{
			ver0,
			/// <summary>
			/// All configuration values have been reinitialized.
			/// </summary>
			Current,
		}
		#endregion

		/// <summary>
		/// Member numbers are slot indices and slot Ids. Size must stay last, because its value (6)
		/// sets the array length.
		/// </summary>
		public enum SetupValue
		{
			Structural_Fi,
			Bolt_Fib,
			Bolt_Fip,
			Weld_Fiw,
			Anchor_Fiar,
			CrtBearing,
			Size
		}

		#region Fields
		private NadStrategy nad;
		#endregion

		#region Constructors
		public SteelSetupRUS()
		{
			InitValues();
		}
		#endregion

		#region Properties
		public double Structural_Fi
		{
			get
			{
				double value;
				// Example: Structural_Fi is index 0, which InitValues fills with a
				// SetupValueEc<double> of 0.9, so a fresh object returns 0.9.
				GetValue((int)SetupValue.Structural_Fi, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Structural_Fi, value); }
		}

		public double Weld_Fiw
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Weld_Fiw, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Weld_Fiw, value); }
		}

		public NadStrategy Nad
		{
			get { return nad; }
			set
			{
				// UpdateNadValues runs while nad still holds the previous strategy; the new one is
				// stored only afterwards.
				UpdateNadValues(value);
				nad = value;
			}
		}
		#endregion

		#region Methods

		#region GALVENO.Services.Setup.CalculationSetup
		public override void RestoreValues()
		{
			InitValues();
		}

		public override void CheckValues()
		{
		}

		public override void OnLoad()
		{
			base.OnLoad();

			// VersionUpdate is called only after base.OnLoad has completed.
			VersionUpdate();
		}

		public override void OnStore()
		{
			base.OnStore();
		}

		public override bool TestAnnexLicences()
		{
			// Returns true without examining any licence data.
			return true;
		}

		public override void UpdateConcreteSetup(object projectData, object projectDataService)
		{
		}
		#endregion

		#region SteelSetupRUS
		public void SetNationalAnnexCode(NationalAnnexCode code)
		{
		}
		#endregion

		#region GALVENO.DataModel.PersistentData
		/// <summary>
		/// Each getter casts the slot to SetupValueEc of the requested type, so the slot type must
		/// match. A mismatch throws InvalidCastException and an empty slot throws
		/// NullReferenceException.
		/// </summary>
		protected override void GetValue(int inx, out bool value)
		{
			value = ((SetupValueEc<bool>)values[inx]).Value;
		}

		/// <summary>
		/// This setter notifies the bool slot itself as well as the setup; the other setters notify
		/// only the setup.
		/// </summary>
		protected override void SetValue(int inx, bool value)
		{
			((SetupValueEc<bool>)values[inx]).Value = value;
			((SetupValueEc<bool>)values[inx]).NotifyAllChanges();
			NotifyAllChanges();
		}

		protected override void GetValue(int inx, out short value)
		{
			value = ((SetupValueEc<short>)values[inx]).Value;
		}

		protected override void SetValue(int inx, short value)
		{
			((SetupValueEc<short>)values[inx]).Value = value;
			NotifyAllChanges();
		}

		protected override void GetValue(int inx, out int value)
		{
			value = ((SetupValueEc<int>)values[inx]).Value;
		}

		protected override void SetValue(int inx, int value)
		{
			((SetupValueEc<int>)values[inx]).Value = value;
			NotifyAllChanges();
		}

		protected override void GetValue(int inx, out long value)
		{
			value = ((SetupValueEc<long>)values[inx]).Value;
		}

		protected override void SetValue(int inx, long value)
		{
			((SetupValueEc<long>)values[inx]).Value = value;
			NotifyAllChanges();
		}

		protected override void GetValue(int inx, out float value)
		{
			value = ((SetupValueEc<float>)values[inx]).Value;
		}

		protected override void SetValue(int inx, float value)
		{
			((SetupValueEc<float>)values[inx]).Value = value;
			NotifyAllChanges();
		}

		protected override void GetValue(int inx, out double value)
		{
			value = ((SetupValueEc<double>)values[inx]).Value;
		}

		protected override void SetValue(int inx, double value)
		{
			((SetupValueEc<double>)values[inx]).Value = value;
			NotifyAllChanges();
		}

		protected override void GetValue<T>(int inx, out T value)
		{
			value = ((SetupValueEc<T>)values[inx]).Value;
		}

		protected override void SetValue<T>(int inx, T value)
		{
			((SetupValueEc<T>)values[inx]).Value = value;
			NotifyAllChanges();
		}
		#endregion
		#endregion

		#region Internal and Private Methods
		private void InitValues()
		{
			// The array is allocated only when it is null. Every slot is then overwritten with a
			// new default object, so edits made before RestoreValues are lost.
			if (values == null)
				values = new SetupValueBaseEc[(int)SetupValue.Size];

			values[(int)SetupValue.Structural_Fi] = new SetupValueEc<double>(
				(int)SetupValue.Structural_Fi, 0.9) { Clause = "TODO" };

			values[(int)SetupValue.Bolt_Fib] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_Fib, 0.8) { Clause = "TODO" };

			values[(int)SetupValue.Bolt_Fip] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_Fip, 0.7) { Clause = "TODO" };

			values[(int)SetupValue.Weld_Fiw] = new SetupValueEc<double>(
				(int)SetupValue.Weld_Fiw, 0.67) { Clause = "TODO" };

			values[(int)SetupValue.Anchor_Fiar] = new SetupValueEc<double>(
				(int)SetupValue.Anchor_Fiar, 0.64) { Clause = "TODO" };

			values[(int)SetupValue.CrtBearing] = new SetupValueEc<double>(
				(int)SetupValue.CrtBearing, 0.6) { Clause = "TODO" };
		}

		#region NAD
		private void UpdateNadValues(NadStrategy newNad)
		{
		}
		#endregion

		private void VersionUpdate()
		{
		}

		public override object Clone()
		{
			return base.Clone();
		}
		#endregion
	}
}
