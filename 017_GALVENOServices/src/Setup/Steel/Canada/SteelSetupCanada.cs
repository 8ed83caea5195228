using CI.Common;
using CI.DataModel;
using CI.DataModel.Common;
using GALVENO.Services.Common;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Setup.Steel.Canada
{
    /// <summary>
    /// Class which holds the setup values for canada steel.
    /// </summary>
    public class SteelSetupCanada : CalculationSetup, ISteelSetupCanada
    {
        #region declarations

        /// <summary>
        /// Set only through the Nad property, so that UpdateNadValues runs before the stored
        /// strategy changes.
        /// </summary>
        private NadStrategy nad;

        private enum History
        {
            ver0,
            Current,
        }

        /// <summary>
        /// The members are indices into the values array, and InitValues fills that array in this
        /// exact order. Adding, removing or reordering a member means changing InitValues the same
        /// way. New members go before Size.
        /// </summary>
        public enum SetupValue
        {
            Structural_Fi,
            Bolt_Fib,
            Weld_Fiw,
            Anchor_Fiar,
            /// <summary>
            /// Size equals the number of real members above it (4 here) and gives the length of the
            /// values array. It must stay last, and no property should read it.
            /// </summary>
            Size, //// Not a real value, use to get the size.
        }

        #endregion declarations

        #region constructors / destructor

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public SteelSetupCanada()
        {
            // Every entry must exist before any property getter runs, because the getters cast
            // values[inx] without a null check.
            InitValues();
        }

        #endregion constructors / destructor

        #region public properties

        /// <summary>
        /// The entry at this index must have been created as SetupValueEc&lt;double&gt;, or the
        /// cast in the getter and setter throws InvalidCastException.
        /// </summary>
        public double Structural_Fi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.Structural_Fi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.Structural_Fi, value);
            }
        }

        public double Bolt_Fib
        {
            get
            {
                double value;
                GetValue((int)SetupValue.Bolt_Fib, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.Bolt_Fib, value);
            }
        }

        public double Weld_Fiw
        {
            get
            {
                double value;
                GetValue((int)SetupValue.Weld_Fiw, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.Weld_Fiw, value);
            }
        }

        public double Anchor_Fiar
        {
            get
            {
                double value;
                GetValue((int)SetupValue.Anchor_Fiar, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.Anchor_Fiar, value);
            }
        }

        /// <summary>
        /// National annex strategy of the setup.
        /// </summary>
        public NadStrategy Nad
        {
            get
            {
                return nad;
            }
            set
            {
                // UpdateNadValues runs while the nad field still holds the previous strategy.
                UpdateNadValues(value);
                nad = value;
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Restores the setup to its initial values and limits.
        /// </summary>
        public override void RestoreValues()
        {
            // The same array is reused and every entry is replaced with a fresh default object.
            InitValues();
        }

        /// <summary>
        /// Checks that the values in the setup conform to the defined limits.
        /// </summary>
        public override void CheckValues()
        {
        }

        /// <summary>
        /// Code to be executed after the setup is loaded.
        /// </summary>
        public override void OnLoad()
        {
            // The base load runs first, so the version update sees the values read from storage.
            base.OnLoad();
            // Check version
            VersionUpdate();
        }

        /// <summary>
        /// Code to be executed before the setup is stored.
        /// </summary>
        public override void OnStore()
        {
            base.OnStore();
        }

        /// <summary>
        /// Tests the licences of the national annexes.
        /// </summary>
        /// <returns>True if successfully activated, false otherwise</returns>
        public override bool TestAnnexLicences()
        {
            return true;
        }

        public override void UpdateConcreteSetup(object projectData, object projectDataService)
        {

        }

        public void SetNationalAnnexCode(NationalAnnexCode code)
        {
            return;
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// Defines the limits and initial values for all safety coefficients.
        /// </summary>
        private void InitValues()
        {
            // The array is created only on first use. A restore keeps the existing array and
            // overwrites its entries.
            if (values == null)
            {
                values = new SetupValueBaseEc[(int)SetupValue.Size];
            }

            // The entries are written by position, so the Nth line here must build the Nth
            // SetupValue member. This setup has no Bolt_Fip or CrtBearing entry, so Weld_Fiw sits
            // at index 2.
            int inx = 0;
            // Default resistance factors: 0.90 for structural members, 0.80 for bolts and 0.67 for
            // both welds and anchors.
            values[inx++] = new SetupValueEc<double>((int)SetupValue.Structural_Fi, 0.90) { Clause = "S16-14 13.1" };//https://www.steelconstruction.info/Limit_States_Design_(Cl3.3)
            values[inx++] = new SetupValueEc<double>((int)SetupValue.Bolt_Fib, 0.80) { Clause = "S16-14 13.1" };// source(s) same as above
            values[inx++] = new SetupValueEc<double>((int)SetupValue.Weld_Fiw, 0.67) { Clause = "S16-14 13.1" }; // source(s) same as above
            values[inx++] = new SetupValueEc<double>((int)SetupValue.Anchor_Fiar, 0.67) { Clause = "S16-14 13.1" }; // source(s) same as above
        }
        /// <summary>
        /// Updates nad setup values and recalcs the valueYsi if setup is changed.
        /// </summary>
        /// <param name="newNad">Reference to NadStrategy.</param>
        private void UpdateNadValues(NadStrategy newNad)
        {
        }
        /// <summary>
        /// Update changed values due new version.
        /// </summary>
        private void VersionUpdate()
        {
            return;
        }

        #region overridden base methods

        protected override void GetValue(int inx, out bool value)
        {
            // An unboxing-style cast: it succeeds only if the entry was created with exactly this
            // type argument.
            value = ((SetupValueEc<bool>)values[inx]).Value;
        }

        protected override void SetValue(int inx, bool value)
        {
            ((SetupValueEc<bool>)values[inx]).Value = value;
            ((SetupValueEc<bool>)values[inx]).NotifyAllChanges();
            // The bool overload notifies both the entry and the setup. The other setters notify
            // only the setup.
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

        /// <summary>
        /// The cast goes through object because SetupValueBaseEc cannot be cast directly to
        /// SetupValueEc&lt;T&gt; with an open T. A mismatched T still throws at runtime.
        /// </summary>
        protected override void GetValue<T>(int inx, out T value)
        {
            value = ((SetupValueEc<T>)(object)values[inx]).Value;
        }

        protected override void SetValue<T>(int inx, T value)
        {
            ((SetupValueEc<T>)(object)values[inx]).Value = value;
            NotifyAllChanges();
        }
        #endregion overriden base methods
        #endregion private methods


        #region ICOPYABLE
        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            // Copying is left entirely to the base class.
            return base.Clone();
        }
        #endregion
    }
}
