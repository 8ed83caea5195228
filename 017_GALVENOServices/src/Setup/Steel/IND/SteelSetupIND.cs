/*
 * Holds bolt and weld partial safety factors as five typed slots in the inherited values array,
 * each slot found by its SetupValue index. The constructor and RestoreValues both fill the slots
 * through InitValues. Each double property reads or writes its slot through the typed GetValue and
 * SetValue overrides below. Every setter ends by calling the setup-wide NotifyAllChanges, so
 * listeners hear about each change at once. On load, base.OnLoad runs first and VersionUpdate
 * second.
 */
using System.Linq;

namespace GALVENO.Services.Setup.Steel.IND
{
	public class SteelSetupIND : CalculationSetup, ISteelSetupIND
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

		#region Values
		#region SteelSetupIND
		/// <summary>
		/// Each member's number is both the array index of its slot and the Id stored in that slot.
		/// Size must stay last: it equals the count of the members before it (5 here) and sets the
		/// array length.
		/// </summary>
		public enum SetupValue
		{
			Bolt_GammaMb,
			Bolt_GammaM0,
			Bolt_GammaM1,
			Bolt_GammaMf,
			Weld_GammaMw,
			Size
		}
		#endregion
		#endregion

		#region Fields
		#region SteelSetupIND
		private NadStrategy nad;
		#endregion
		#endregion

		#region Constructors
		#region SteelSetupIND
		public SteelSetupIND()
		{
			InitValues();
		}
		#endregion
		#endregion

		#region Properties
		#region SteelSetupIND

		public double Bolt_GammaMb
		{
			get
			{
				double value;
				// Example: Bolt_GammaMb is index 0, which InitValues fills with a
				// SetupValueEc<double> of 1.25, so a fresh object returns 1.25 here.
				GetValue((int)SetupValue.Bolt_GammaMb, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Bolt_GammaMb, value); }
		}

		/// <summary>
		/// This property reads and writes the Bolt_GammaM0 slot, whose default is 1.10.
		/// </summary>
		public double GammaM0
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Bolt_GammaM0, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Bolt_GammaM0, value); }
		}

		public double Bolt_GammaM1
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Bolt_GammaM1, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Bolt_GammaM1, value); }
		}

		public double Bolt_GammaMf
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Bolt_GammaMf, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Bolt_GammaMf, value); }
		}

		public double Weld_GammaMw
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Weld_GammaMw, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Weld_GammaMw, value); }
		}

		public NadStrategy Nad
		{
			get { return nad; }
			set
			{
				// UpdateNadValues is called before the field is assigned. During that call nad
				// still holds the previous strategy and newNad holds the incoming one.
				UpdateNadValues(value);
				nad = value;
			}
		}
		#endregion
		#endregion

		#region Methods

		#region SteelSetupIND
		/// <summary>
		/// Restores values from original setup.
		/// </summary>
		public override void RestoreValues()
		{
			InitValues();
		}

		public override void CheckValues()
		{
		}

		/// <summary>
		/// Performs all necessary action immediatly after object is deserialized.
		/// </summary>
		public override void OnLoad()
		{
			base.OnLoad();

			VersionUpdate();
		}

		/// <summary>
		/// Performs all necessary action immediatly after object is serialized.
		/// </summary>
		public override void OnStore()
		{
			base.OnStore();
		}

		/// <summary>
		/// Tests object's licences.
		/// </summary>
		/// <returns>true - license expires period laps; false - license period expires</returns>
		public override bool TestAnnexLicences()
		{
			// Returns true without examining any licence data.
			return true;
		}

		public override void UpdateConcreteSetup(object projectData, object projectDataService)
		{
		}
		#endregion

		#region SteelSetupIND
		public void SetNationalAnnexCode(GALVENO.Services.Setup.NationalAnnexCode code)
		{
		}
		#endregion

		#region GALVENO.DataModel.PersistentData
		/// <summary>
		/// Each getter casts the slot to SetupValueEc of the requested type. Reading a slot as
		/// another type throws InvalidCastException, and an empty slot throws
		/// NullReferenceException. InitValues fills every slot with a double, so only the double
		/// and generic overloads match them.
		/// </summary>
		protected override void GetValue(int inx, out bool value)
		{
			value = ((SetupValueEc<bool>)values[inx]).Value;
		}

		/// <summary>
		/// Unlike the other setters, this one notifies the slot object itself before notifying the
		/// setup.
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
			// The value is written into the existing slot object rather than a new one, and the
			// setup-wide notification follows.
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
		#region SteelSetupIND
		/// <summary>
		/// Initializes default values for configuration atributes.
		/// </summary>
		private void InitValues()
		{
			// The array is allocated only when missing, with Size slots. Every slot is then
			// replaced by a new object, so RestoreValues discards edited values, and any reference
			// still held to an old slot object keeps its old value.
			if (values == null)
				values = new SetupValueBaseEc[(int)SetupValue.Size];

			values[(int)SetupValue.Bolt_GammaMb] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_GammaMb, 1.25) { Clause = "IS 800, Table 5" };

			values[(int)SetupValue.Bolt_GammaM0] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_GammaM0, 1.10) { Clause = "IS 800, Table 5" };

			values[(int)SetupValue.Bolt_GammaM1] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_GammaM1, 1.25) { Clause = "IS 800, Table 5" };

			values[(int)SetupValue.Bolt_GammaMf] = new SetupValueEc<double>(
				(int)SetupValue.Bolt_GammaMf, 1.25) { Clause = "IS 800, Table 5" };

			values[(int)SetupValue.Weld_GammaMw] = new SetupValueEc<double>(
				(int)SetupValue.Weld_GammaMw, 1.25) { Clause = "IS 800, Table 5" };
		}

		private void UpdateNadValues(NadStrategy newNad)
		{
		}
		#endregion
		#region GALVENO.Services.Setup.CalculationSetup
		private void VersionUpdate()
		{
		}

		public override object Clone()
		{
			return base.Clone();
		}
		#endregion
		#endregion
	}
}
