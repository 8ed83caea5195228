/*
 * Presents a setup value that can be swapped for an alternate value object: while that alternate
 * is non-null and active, the prefix, count, base-value and indexed-value overrides read it with
 * PrefixesNad and ValueConverterNad. Otherwise each of them falls back to the base class or to
 * SetupValueBase. Each override re-checks IsNad when called, so changing IsActive changes the
 * output without rebuilding the object.
 */
using GALVENO.Services.Setup;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    public abstract class ItemConcreteSetupEc2VMNad : ItemConcreteSetupEc2VM
    {
        private NadValueBase nadValue;

        public ItemConcreteSetupEc2VMNad(SetupValueBaseEc setupValueBase, NadValueBase nadValue) : base(setupValueBase)
        {
            this.nadValue = nadValue;
        }

        public object[] ValueConverterNad { get; set; }
        public string[] PrefixesNad { get; set; }

        protected NadValueBase NadValue => nadValue;

        /// <summary>
        /// A null alternate value means every override takes the fallback branch.
        /// </summary>
        protected bool IsNad => nadValue != null && nadValue.IsActive;

        override public bool AddPrefix()
        {
            if (IsNad)
            {

                // In alternate mode, whether a prefix is added depends only on PrefixesNad having
                // been assigned; the base rule is ignored.
                return PrefixesNad != null;
            }
            else
            {
                return base.AddPrefix();
            }
        }

        internal override int GetNumberOfValues()
        {
            if (IsNad)
            {
                return GetNumberOfValues(nadValue.ValueObject);
            }
            else
            {
                return GetNumberOfValues(SetupValueBase.ValueObject);
            }
        }

        internal override string GetPrefix(int inx)
        {
            if (IsNad)
            {
                // An index past the end gives an empty prefix: with two prefixes, inx 2 returns
                // "".
                if (PrefixesNad == null || inx >= PrefixesNad.Length)
                {
                    return string.Empty;
                }
                return PrefixesNad[inx];
            }
            else
            {
                return base.GetPrefix(inx);
            }
        }

        internal override string[] GetPrefixes()
        {
            if (IsNad)
            {
                return this.PrefixesNad;
            }
            else
            {
                return base.GetPrefixes();
            }
        }

        internal override string GetBaseValue()
        {
            if (IsNad)
            {
                // The base value is the entry at index 0, converted with the alternate converters.
                return ValueToString(nadValue.ValueObject, 0, ValueConverterNad);
            }
            else
            {
                return ValueToString(SetupValueBase.ValueObject, 0, ValueConverter);
            }
        }

        internal override string GetValue(int inx)
        {
            if (IsNad)
            {
                return GetValue(nadValue.ValueObject, inx, ValueConverterNad);
            }
            else
            {
                return GetValue(SetupValueBase.ValueObject, inx, ValueConverter);
            }
        }

        /// <summary>
        /// Subclasses override this to supply the name. With the default, GetFullNadName yields a
        /// single space in alternate mode.
        /// </summary>
        internal virtual string GetNadName()
        {
            return string.Empty;
        }

        internal override string GetFullNadName()
        {
            string nadName;
            if (IsNad)
            {
                nadName = GetNadName();
                // The trailing space lets the caller prepend the name directly, so "X" becomes "X
                // ".
                return string.Format("{0} ", nadName);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
