namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// CISC Code Settings.
	/// </summary>
	public sealed  class CodeSettingsCISC : CodeSettingsBase, ICodeSettingsCISC
	{
		public CodeSettingsCISC() { }

		#region ICodeSettingsCISC

		public double Weld_Fiw { get; set; }

		#endregion ICodeSettingsCISC

		#region CodeSettingsBase

		/// <summary>
		/// FrictionCoefficientPbolt is not set here, so it stays 0 in the CISC default.
		/// </summary>
		internal static CodeSettingsCISC Default
		{
			get
			{
				return new CodeSettingsCISC()
				{
					Weld_Fiw = 0.67
				};
			}
		}

		/// <summary>
		/// A memberwise copy is complete because both fields are doubles.
		/// </summary>
		protected override Object CloneInternal()
        {
            return this.MemberwiseClone();
        }

		#endregion CodeSettingsBase
	}
}
