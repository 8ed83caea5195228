/*
 * Code settings for ID_IND that add nothing beyond the shared bolt friction coefficient. Default
 * sets it to 0.3, and CreateDefault returns it for that country.
 */
namespace PrideZa.Structure.Services.CalculationSettings
{
	using SyneLin.OpenModel;
	using System;

	/// <summary>
	/// IND Code Settings.
	/// </summary>
	public sealed  class CodeSettingsIND : CodeSettingsBase, ICodeSettingsIND
	{
		public CodeSettingsIND() { }

		#region CodeSettingsBase

		internal static CodeSettingsIND Default
		{
			get
			{
				return new CodeSettingsIND()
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
