/*
 * Adds the weld factor Weld_Fiw to the shared bolt friction coefficient. CreateDefault returns
 * Default for ID_AS.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// AS Code Settings.
	/// </summary>
	public sealed class CodeSettingsAS : CodeSettingsBase, ICodeSettingsAS
	{
		public CodeSettingsAS() { }

		#region ICodeSettingsAS
		public double Weld_Fiw { get; set; }

		#endregion ICodeSettingsAS
		#region CodeSettingsBase

		internal static CodeSettingsAS Default
		{
			// Each read returns a fresh object with a friction coefficient of 0.35 and Weld_Fiw of
			// 0.8.
			get
			{
				return new CodeSettingsAS()
				{
					FrictionCoefficientPbolt = 0.35,
					Weld_Fiw = 0.8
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
