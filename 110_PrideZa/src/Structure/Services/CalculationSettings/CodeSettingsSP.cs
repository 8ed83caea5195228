/*
 * Adds a preloaded bolt load type, a structural factor Structural_Fi and a welding type to the
 * shared bolt friction coefficient. CreateDefault returns Default for ID_SP. Clone makes a shallow
 * MemberwiseClone through CloneInternal.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using PrideZa.ConnectionBasicTypes.Data;
	using System;

	/// <summary>
	/// SP Code Settings.
	/// </summary>
	public sealed class CodeSettingsSP :  CodeSettingsBase, ICodeSettingsSP
    {
		public CodeSettingsSP() { }

        #region ICodeSettingsSP

        public PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadType { get; set; }

        public double Structural_Fi { get; set; }

        public WeldingTypeSNIP WeldingType { get; set; }

        #endregion ICodeSettingsSP

        #region CodeSettingsBase

        internal static CodeSettingsSP Default
		{
			get
			{
				// Each read builds a new object with a friction coefficient of 0.35, Structural_Fi
				// of 1.0, the GK preloaded bolt load type and the simple linear with corrosion
				// welding type.
				return new CodeSettingsSP()
				{
					FrictionCoefficientPbolt = 0.35,
					PreloadedBoltsLoadType = PreloadedBoltsLoadTypeSNIP.PreloadedBoltsLoadTypeSNIP_GK,
					Structural_Fi = 1.0,
					WeldingType = WeldingTypeSNIP.WeldingTypeSNIP_SimpleLinearWithKorrosion,
				};
			}
		}

		protected override Object CloneInternal()
        {
            return this.MemberwiseClone();
        }

		#endregion CodeSettingsBase
	}
}
