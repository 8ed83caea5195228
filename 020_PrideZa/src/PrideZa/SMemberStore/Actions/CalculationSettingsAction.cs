/*
 * Model-change actions for calculation settings: an abstract base whose ToString gives an empty
 * string, and a subclass that only carries the settings object it was given.
 */
using PrideZa.Structure.Services.CalculationSettings;
using System.Collections.Immutable;

namespace PrideZa.SMemberStore.Actions
{
	public abstract class CalculationSettingsAction : IChangeModelAction
	{
		protected CalculationSettingsAction( )
		{
		}

		public override string ToString( )
		{
			return string.Empty;
		}
	}


	public class ModifyCalculationSettingsAction : CalculationSettingsAction
	{
		private readonly CalculationSettings _settings;

		public ModifyCalculationSettingsAction(CalculationSettings settings)
		{
			this._settings = settings;
		}

		public CalculationSettings Settings
		{
			get { return this._settings; }
		}
	}
}
