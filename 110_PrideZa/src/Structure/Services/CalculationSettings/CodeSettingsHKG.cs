/*
 * Code settings for ID_HKG that add nothing beyond the shared bolt friction coefficient. Default
 * sets it to 0.3, and CreateDefault returns it for that country.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// HKG Code Settings.
	/// </summary>
	public sealed  class CodeSettingsHKG : CodeSettingsBase, ICodeSettingsHKG
	{
		public CodeSettingsHKG() { }

		#region CodeSettingsBase

		internal static CodeSettingsHKG Default
		{
			get
			{
				return new CodeSettingsHKG()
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
