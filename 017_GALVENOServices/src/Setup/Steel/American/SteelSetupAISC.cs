/*
 * Holds a set of steel design factors (Omega and Phi factors for bolts, welds and material yield,
 * bolt slip factors, and two reduction factors) as an array of typed setup values indexed by the
 * SetupValue enum. The constructor fills the array with defaults through InitValues. Each property
 * reads or writes one slot through the typed GetValue and SetValue overrides, and every SetValue
 * overload raises change notification on the setup. Assigning Nad attaches the new strategy's
 * values to matching slots and detaches the old ones, and RestoreValues rebuilds the defaults and
 * then reattaches the current strategy.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.Services;
using GALVENO.Services.Setup;
using System.Diagnostics.Contracts;

namespace GALVENO.Services.Setup.Steel.American
{
    /// <summary>
    /// Storage layout comes from the SetupValue enum: each member's ordinal is an index into the
    /// values array, and Size gives the array length.
    /// </summary>
    public class SteelSetupAISC : CalculationSetup, ISteelSetupAISC
    {
        /// <summary>
        /// InitValues runs here so that every slot a property casts is populated before its first
        /// access.
        /// </summary>
        public SteelSetupAISC()
        {
            InitValues();
        }

        #region Initial values of setup

        private enum History { ver0, Current }

        #endregion


        #region ISteelSetupAISC Members

        # region Factors

        /// <summary>
        /// The getter casts the slot to SetupValueEc&lt;double&gt;, so it depends on InitValues
        /// having stored a double value at this index; the default is 0.70, tagged with ACI 318.
        /// </summary>
        public double ReductionFactorTension
        {
            get
            {
                double value;
                // Because value is declared as double, overload resolution picks the double
                // overload of GetValue rather than the generic one.
                GetValue((int)SetupValue.ReductionFactorTension, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.ReductionFactorTension, value);
            }
        }

        /// <summary>
        /// Default 0.65, also tagged with ACI 318; it is stored in its own slot, independent of
        /// ReductionFactorTension.
        /// </summary>
        public double ReductionFactorShear
        {
            get
            {
                double value;
                GetValue((int)SetupValue.ReductionFactorShear, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.ReductionFactorShear, value);
            }
        }
        /// <summary>
        /// The bolt and weld Omega factors default to 2, and their Phi counterparts default to
        /// 0.75; each factor has its own slot, so setting one never changes its pair.
        /// </summary>
        public double BoltTensileShear_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltTensileShear_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltTensileShear_Omega, value);
            }
        }

        public double BoltTensileShearCombined_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltTensileShearCombined_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltTensileShearCombined_Omega, value);
            }
        }

        public double BoltBearing_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltBearing_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltBearing_Omega, value);
            }
        }

        public double FilletWelds_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.FilletWelds_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.FilletWelds_Omega, value);
            }
        }

        public double BoltTensileShear_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltTensileShear_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltTensileShear_Phi, value);
            }
        }

        public double BoltTensileShearCombined_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltTensileShearCombined_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltTensileShearCombined_Phi, value);
            }
        }

        public double BoltBearing_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltBearing_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltBearing_Phi, value);
            }
        }

        public double FilletWelds_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.FilletWelds_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.FilletWelds_Phi, value);
            }
        }

        /// <summary>
        /// Default 1.67, while MaterialFy_Phi defaults to 0.9; both carry the same clause text.
        /// </summary>
        public double MaterialFy_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.MaterialFy_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.MaterialFy_Omega, value);
            }
        }

        public double MaterialFy_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.MaterialFy_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.MaterialFy_Phi, value);
            }
        }

        /// <summary>
        /// The slip factors break the bolt pattern: Phi defaults to 1 and Omega to 1.5.
        /// </summary>
        public double BoltSlipRes_Phi
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltSlipRes_Phi, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltSlipRes_Phi, value);
            }
        }

        public double BoltSlipRes_Omega
        {
            get
            {
                double value;
                GetValue((int)SetupValue.BoltSlipRes_Omega, out value);
                return value;
            }
            set
            {
                SetValue((int)SetupValue.BoltSlipRes_Omega, value);
            }
        }

        /// <summary>
        /// The strategy whose values are currently attached to the slots; null means no annex
        /// values are attached.
        /// </summary>
        private NadStrategy nad;

        public NadStrategy Nad
        {
            get { return nad; }
            set
            {
                // UpdateNadValues reads the field nad as the old strategy, so it must run before
                // the field is overwritten; in the reverse order, the old strategy's values would
                // stay attached and the new ones would be cleared.
                UpdateNadValues(value);
                nad = value;
            }
        }

        public NationalAnnexCode AnnexCode
        {
            get
            {
                // With no strategy attached, the code reports NationalAnnexCode.None instead of
                // dereferencing null.
                if (Nad == null)
                    return NationalAnnexCode.None;
                return Nad.AnnexCode;
            }
        }

        #endregion
        #endregion

        #region ISetup Members

        /// <summary>
        /// InitValues replaces every slot with a fresh default object, which drops all annex links;
        /// passing nad as the new strategy then re-links it to the fresh slots.
        /// </summary>
        public override void RestoreValues()
        {
            InitValues();
            // Here old and new are the same strategy, so each of its slots is first cleared and
            // then set again to the same annex value.
            UpdateNadValues(nad);
        }

        public override void CheckValues()
        {

        }

        #endregion

        #region IPersistent Members

        /// <summary>
        /// base.OnLoad runs first, so VersionUpdate sees the loaded state.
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

        #endregion
        #region decoupling methods
        public override bool TestAnnexLicences()
        {
            return true;
        }
        #endregion
        #region concrete setup

        public override void UpdateConcreteSetup(object projectData, object projectDataService)
        {
        }

        #endregion

        #region Set National Annex Code
        public void SetNationalAnnexCode(NationalAnnexCode code)
        {
        }

        #endregion


        #region UtilizeReflection
        /// <summary>
        /// A slot holding a different value type makes this cast throw InvalidCastException; the
        /// same holds for each typed overload below.
        /// </summary>
        protected override void GetValue(int inx, out bool value)
        {
            value = ((SetupValueEc<bool>)values[inx]).Value;
        }

        /// <summary>
        /// Unlike the other overloads, the bool setter notifies the slot itself as well as the
        /// whole setup.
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

        /// <summary>
        /// Serves types without a dedicated overload; for bool, short, int, long, float and double,
        /// the typed overloads above are chosen instead.
        /// </summary>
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

        #region private

        /// <summary>
        /// The array is allocated only when it is missing, so a second call reuses it and
        /// overwrites all fourteen slots with new objects. Earlier user values and annex links on
        /// those slots are discarded.
        /// </summary>
        private void InitValues()
        {
            // Initialization of default setup values

            if (values == null)
                values = new SetupValueBaseEc[(int)SetupValue.Size];

            int inx;

            #region Factors

            // The same index both picks the slot and is passed to the value's constructor together
            // with its default. The Clause text is attached through the object initializer.
            inx = (int)SetupValue.BoltTensileShear_Omega;
            values[inx] = new SetupValueEc<double>(inx, 2)
            {
                Clause = "AISC 360-10 table J3.6"
            };

            inx = (int)SetupValue.BoltTensileShearCombined_Omega;
            values[inx] = new SetupValueEc<double>(inx, 2)
            {
                Clause = "AISC 360-10 table J3.7"
            };

            inx = (int)SetupValue.BoltBearing_Omega;
            values[inx] = new SetupValueEc<double>(inx, 2)
            {
                Clause = "AISC 360-10 table J3.10"
            };

            inx = (int)SetupValue.FilletWelds_Omega;
            values[inx] = new SetupValueEc<double>(inx, 2)
            {
                Clause = "AISC 360-10 table J2.5"
            };


            inx = (int)SetupValue.BoltTensileShear_Phi;
            values[inx] = new SetupValueEc<double>(inx, 0.75)
            {
                Clause = "AISC 360-10 table J3.6"
            };

            inx = (int)SetupValue.BoltTensileShearCombined_Phi;
            values[inx] = new SetupValueEc<double>(inx, 0.75)
            {
                Clause = "AISC 360-10 table J3.7"
            };

            inx = (int)SetupValue.BoltBearing_Phi;
            values[inx] = new SetupValueEc<double>(inx, 0.75)
            {
                Clause = "AISC 360-10 table J3.10"
            };

            inx = (int)SetupValue.FilletWelds_Phi;
            values[inx] = new SetupValueEc<double>(inx, 0.75)
            {
                Clause = "AISC 360-10 table J2.5"
            };

            inx = (int)SetupValue.MaterialFy_Omega;
            values[inx] = new SetupValueEc<double>(inx, 1.67)
            {
                Clause = "AISC 360-10 B3-3 B3-4"
            };

            inx = (int)SetupValue.MaterialFy_Phi;
            values[inx] = new SetupValueEc<double>(inx, 0.9)
            {
                Clause = "AISC 360-10 B3-3 B3-4"
            };

            inx = (int)SetupValue.BoltSlipRes_Phi;
            values[inx] = new SetupValueEc<double>(inx, 1)
            {
                Clause = "AISC  table J3.8"
            };
            inx = (int)SetupValue.BoltSlipRes_Omega;
            values[inx] = new SetupValueEc<double>(inx, 1.5)
            {
                Clause = "AISC  table J3.8"
            };
            inx = (int)SetupValue.ReductionFactorTension;
            values[inx] = new SetupValueEc<double>(inx, 0.70)
            {
                Clause = "ACI 318"
            };

            inx = (int)SetupValue.ReductionFactorShear;
            values[inx] = new SetupValueEc<double>(inx, 0.65)
            {
                Clause = "ACI 318"
            };

            #endregion
        }


        /// <summary>
        /// Old links are cleared before new ones are set, so a slot used by both strategies ends
        /// with the new value. For example, if the old strategy covers ids 0 and 4 and the new one
        /// covers only 4, slot 0 is cleared, and slot 4 is cleared and then set to the new
        /// strategy's value.
        /// </summary>
        private void UpdateNadValues(NadStrategy newNad)
        {
            if (nad != null)
            {
                // nv.Id is used directly as an array index, so an Id outside 0 to Size-1 throws
                // IndexOutOfRangeException, and an empty slot makes SetNadValue throw
                // NullReferenceException.
                foreach (NadValueBase nv in nad.Values)
                {
                    (values[nv.Id] as SetupValueBaseEc).SetNadValue(null);
                }
            }
            if (newNad != null)
            {
                foreach (NadValueBase nv in newNad.Values)
                {
                    (values[nv.Id] as SetupValueBaseEc).SetNadValue(nv);
                }
            }

        }

        private void VersionUpdate()
        {
        }
        #endregion

        public override object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// A new factor must be added before Size and must get a slot in InitValues; otherwise its
        /// property casts a null slot. Ordinals run from 0 (BoltTensileShear_Omega) to 13
        /// (ReductionFactorShear), which makes Size equal to 14.
        /// </summary>
        public enum SetupValue
        {
            BoltTensileShear_Omega,
            BoltTensileShearCombined_Omega,
            BoltBearing_Omega,
            FilletWelds_Omega,
            BoltTensileShear_Phi,
            BoltTensileShearCombined_Phi,
            BoltBearing_Phi,
            FilletWelds_Phi,
            MaterialFy_Omega,
            MaterialFy_Phi,
            BoltSlipRes_Phi,
            BoltSlipRes_Omega,
            ReductionFactorTension,
            ReductionFactorShear,

            Size //Has to be last - used to calculate the size of array!
        }
    }
}
