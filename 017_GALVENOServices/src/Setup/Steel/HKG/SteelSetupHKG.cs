/*
 * Holds the three partial material safety factors (GammaM1, GammaM2, GammaM) of a steel
 * calculation setup in an array of typed value slots, indexed by the SetupValue enum. InitValues
 * fills each slot with its default and clause text; the constructor and RestoreValues both call
 * it. Each property reads or writes its slot through the typed GetValue/SetValue overloads, and
 * each write raises NotifyAllChanges. Loading runs the base load and then VersionUpdate.
 */
using CI.DataModel;

namespace GALVENO.Services.Setup.Steel.HKG
{
    #region SteelSetup HKG

    public class SteelSetupHKG : CalculationSetup, ISteelSetupHKG
    {
        /// <summary>
        /// Each member except Size is an index into values; Size equals the number of slots (3) and
        /// sets the array length in InitValues, so a new factor must be added before Size.
        /// </summary>
        public enum SetupValue
        {
            GammaM1,
            GammaM2,
            GammaM,
            Size
        }

        public SteelSetupHKG()
        {
            InitValues();
        }

        /// <summary>
        /// Reads the slot through the double overload, so the slot must be a
        /// SetupValueEc&lt;double&gt;, as InitValues creates it.
        /// </summary>
        public double GammaM1
        {
            get { double gammaM1; GetValue((int)SetupValue.GammaM1, out gammaM1); return gammaM1; }
            set { SetValue((int)SetupValue.GammaM1, value); }
        }

        public double GammaM2
        {
            get { double gammaM2; GetValue((int)SetupValue.GammaM2, out gammaM2); return gammaM2; }
            set { SetValue((int)SetupValue.GammaM2, value); }
        }

        public double GammaM
        {
            get { double GammaM; GetValue((int)SetupValue.GammaM, out GammaM); return GammaM; }
            set { SetValue((int)SetupValue.GammaM, value); }
        }

        Setup.NadStrategy nad;

        /// <summary>
        /// The setter calls UpdateNadValues before storing, so during that call the field still
        /// holds the previous strategy and the parameter holds the new one.
        /// </summary>
        public Setup.NadStrategy Nad
        {
            get { return nad; }
            set
            {
                UpdateNadValues(value);
                nad = value;
            }
        }

        /// <summary>
        /// Resets all three factors to their defaults (1.0, 1.2, 1.5) and replaces their clause
        /// texts; an existing values array is reused, not reallocated.
        /// </summary>
        public override void RestoreValues()
        {
            InitValues();
        }

        /// <summary>Check values of setup</summary>
        public override void CheckValues()
        {
        }

        /// <summary>
        /// VersionUpdate runs after base.OnLoad, so it sees the values as the base load left them.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();

            VersionUpdate();
        }

        public override void OnStore()
        {
            base.OnStore();
        }

        public override bool TestAnnexLicences()
        {
            // Every annex is accepted here, with no licence check.
            return true;
        }

        /// <summary>
        /// Update concrete setup class specific values from calculation data.
        /// </summary>
        /// <param name="projectData">Calculation data</param>
        /// <param name="projectDataService">Calculation data storage</param>
        public override void UpdateConcreteSetup(object projectData, object projectDataService)
        {
        }

        public void SetNationalAnnexCode(GALVENO.Services.Setup.NationalAnnexCode code)
        {
        }

        /// <summary>
        /// Each cast must match the generic type the slot was created with; reading the double slot
        /// GammaM1 through this bool overload would throw InvalidCastException.
        /// </summary>
        protected override void GetValue(int inx, out bool value)
        {
            value = ((SetupValueEc<bool>)values[inx]).Value;
        }

        protected override void SetValue(int inx, bool value)
        {
            ((SetupValueEc<bool>)values[inx]).Value = value;
            ((SetupValueEc<bool>)values[inx]).NotifyAllChanges();
            // Unlike the other setters, this one notifies the slot itself before notifying the
            // whole setup.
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

        /// <summary>
        /// Used for slot types without a dedicated overload; like the others it notifies only the
        /// setup, not the slot.
        /// </summary>
        protected override void SetValue<T>(int inx, T value)
        {
            ((SetupValueEc<T>)values[inx]).Value = value;
            NotifyAllChanges();
        }


        void InitValues()
        {
            int k;

            // The array is allocated only on the first call; later calls overwrite the existing
            // slots with new objects, discarding any values set since.
            if (values == null)
            {
                values = new SetupValueBaseEc[(int)SetupValue.Size];
            }

            k = (int)SetupValue.GammaM1;
            // Each slot is created with its own index k and its default, for example index 0
            // (GammaM1) with 1.0.
            values[k] = new SetupValueEc<double>(k, 1.0)
            {
                Clause = "CoP SUoS 2011 - Table 4.1",
            };


            k = (int)SetupValue.GammaM2;
            values[k] = new SetupValueEc<double>(k, 1.2)
            {
                Clause = "CoP SUoS 2011 - Table 4.1",
            };

            k = (int)SetupValue.GammaM;
            values[k] = new SetupValueEc<double>(k, 1.5)
            {
                Clause = "CoP SUC 2013 - Table 2.3"
            };
        }

        void UpdateNadValues(Setup.NadStrategy newNad)
        {
        }

        void VersionUpdate()
        {
        }

        /// <summary>
        /// Makes a copy of current object.
        /// No assignment of document properties.
        /// </summary>
        /// <returns>copy of concrete concrete setup</returns>
        public override object Clone()
        { return base.Clone(); }

        /// <summary>
        /// Lists versions in order, with Current after the last stored version.
        /// </summary>
        enum History
        {
            ver0,

            Current
        }
    }
    #endregion
}
