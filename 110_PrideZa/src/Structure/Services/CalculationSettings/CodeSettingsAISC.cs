/*
 * Holds the AISC fillet weld and material yield factors, kept separately for ASD and LRFD,
 * alongside the shared bolt friction coefficient. CodeSettingsBase.CreateDefault returns Default
 * for ID_AISC.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// AISC Code Settings.
	/// </summary>
	public sealed  class CodeSettingsAISC : CodeSettingsBase, ICodeSettingsAISC
    {
		public CodeSettingsAISC() { }

		#region ICodeSettingsAISC

			public  double FilletWelds_ASD { get; set; }

        public  double FilletWelds_LRFD { get; set; }

        public  double MaterialFy_Fi_LRFD { get; set; }

        public  double MaterialFy_Omega_ASD { get; set; }
        #endregion ICodeSettingsAISC

        #region CodeSettingsBase

        internal static CodeSettingsAISC Default
		{
			// Each read builds a new object, so a caller can change its defaults without affecting
			// anyone else.
			get
			{
				return new CodeSettingsAISC()
				{
					FrictionCoefficientPbolt = 0.30,
					FilletWelds_ASD = 2,
					FilletWelds_LRFD = 0.75,
					MaterialFy_Fi_LRFD = 0.9,
					MaterialFy_Omega_ASD = 1.67
				};
			}
		}

		protected override Object CloneInternal()
        {
            // A shallow copy is enough here because every setting is a double.
            return this.MemberwiseClone();
        }

		#endregion CodeSettingsBase
	}
}
