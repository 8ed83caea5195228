/*
 * Code settings for ID_CHN that add nothing beyond the shared bolt friction coefficient. Default
 * sets it to 0.3, and CreateDefault returns it for that country.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// CHN Code Settings.
	/// </summary>
	public sealed  class CodeSettingsCHN : CodeSettingsBase, ICodeSettingsCHN
	{
		public CodeSettingsCHN() { }

		#region CodeSettingsBase

		internal static CodeSettingsCHN Default
		{
			get
			{
				return new CodeSettingsCHN()
				{
					FrictionCoefficientPbolt = 0.3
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
