/*
 * Adds the partial factor GammaM2 to the shared bolt friction coefficient. CreateDefault returns
 * Default for ID_EN.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// EN Code Settings.
	/// </summary>
	public sealed class CodeSettingsEN : CodeSettingsBase, ICodeSettingsEN
	{
		public CodeSettingsEN() { }

		#region ICodeSettingsEN

		public double GammaM2 { get; set; }

		#endregion ICodeSettingsEN

		#region CodeSettingsBase

		internal static CodeSettingsEN Default
		{
			get
			{
				// Each read builds a new object with a friction coefficient of 0.3 and GammaM2 of
				// 1.25.
				return new CodeSettingsEN()
				{
					FrictionCoefficientPbolt = 0.3, 
                    GammaM2 = 1.25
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
