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
		/// A new object on each read; the slip coefficient Ks of a Class A surface, 0.30.
		/// </summary>
		internal static CodeSettingsCISC Default
		{
			get
			{
				return new CodeSettingsCISC()
				{
					FrictionCoefficientPbolt = 0.30,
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
