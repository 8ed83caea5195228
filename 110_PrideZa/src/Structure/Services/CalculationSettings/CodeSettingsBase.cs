/*
 * Gives every country's code settings the shared bolt friction coefficient and a way to copy them.
 * Clone forwards to the subclass's CloneInternal. CreateDefault maps a country code to that
 * subclass's Default, which is a new object on every call, so callers can edit what they receive.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;
    using System.Linq;

	/// <summary>
	/// Abstract type of code settings. Each contry have to contain its own code settings and so it is necessary to derive from this type.
	/// </summary>
	public abstract class CodeSettingsBase : ICodeSettings, ICloneable
	{
        #region ICodeSettings<>

        public double FrictionCoefficientPbolt { get; set; }

        #endregion ICodeSettings<>

        #region ICloneable

        /// <summary>
        /// Each subclass returns a copy of itself; every subclass shown does this with
        /// MemberwiseClone.
        /// </summary>
        protected abstract Object CloneInternal();

		#endregion ICloneable

		#region ICloneable

		public object Clone()
		{
			return CloneInternal();
		}

		#endregion ICloneable

		public static ICodeSettings CreateDefault(GALVENO.CountryCode countryCode)
		{
			// Example: ID_EN yields a CodeSettingsEN with a friction coefficient of 0.3 and
			// GammaM2 of 1.25.
			switch (countryCode)
			{
                case GALVENO.CountryCode.ID_EN:
                    return CodeSettingsEN.Default;
                    
				case GALVENO.CountryCode.ID_AISC:
					return CodeSettingsAISC.Default;

                case GALVENO.CountryCode.ID_AS:
                    return CodeSettingsAS.Default;

                case GALVENO.CountryCode.ID_CISC:
                    return CodeSettingsCISC.Default;

                case GALVENO.CountryCode.ID_SP:
                    return CodeSettingsSP.Default;

                case GALVENO.CountryCode.ID_CHN:
                    return CodeSettingsCHN.Default;

                case GALVENO.CountryCode.ID_IND:
                    return CodeSettingsIND.Default;

                case GALVENO.CountryCode.ID_HKG:
                    return CodeSettingsHKG.Default;

                // Any other country code throws NotSupportedException, so a country without its
                // own settings class and case here cannot be used.
                default:
                    throw new NotSupportedException();
			}
		}
	}
}
