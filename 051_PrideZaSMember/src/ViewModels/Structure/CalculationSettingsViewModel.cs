/*
 * Builds a property grid of solver calculation settings. The constructor converts the given
 * settings into Model, and BuildProperties makes one grid group per parameters class. It picks
 * each field's editor from the reflected type of the property that the field edits.
 */
using System;
using System.Linq;
using SyneLin;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using PrideZa.Plugin;
using PrideZa.Structure;
using PrideZa.Structure.Business.Extensions.Services;
using PrideZa.Structure.Presentation.CalculationSettings;
using PrideZa.Structure.Services.CalculationSettings;
using Prism.Events;

namespace PrideZa.SMember.ViewModels.Structure
{
	internal class CalculationSettingsViewModel : ReduxPropertyGridViewModelBase
	{
		public CalculationSettings Model { get; }

		public CalculationSettingsViewModel(CalculationSettings calculationSettings, IUnitsProvider units, IEventAggregator eventAggregator)
			: base(null, units, eventAggregator, null)
		{
			// The settings are converted to a SyneLin model; if the result is not a
			// CalculationSettings, Model is null.
			Model = SolverCalculationSettingsExtensions.ToSyneLinModel(calculationSettings) as CalculationSettings;
		}

		protected override void BuildProperties()
		{
			// Whether Expert user mode is enabled is passed to ToList, which produces the items to
			// show.
			bool isAppEnabled = AppUserModeType.Expert.IsEnabled();
			foreach (IGrouping<int, CalculationSettingItem> item in Model.ToList(isAppEnabled).GroupByParamatersClass())
			{
				// The group key, as text, names the category, and its heading comes from the first
				// item's Group.
				string staticText = item.Key.ToString();
				GetOrAddParamter(staticText, item.First().Group, null);
				foreach (CalculationSettingItem item2 in item)
				{
					// The property is looked up by name on the runtime type of the item's
					// parameters class. Boolean gets a tick box, integer and floating types get a
					// numeric field, and any other type code adds no field.
					switch (Type.GetTypeCode(item2.ParamatersClass.GetType().GetProperty(item2.PropertyName).PropertyType))
					{
					case TypeCode.Boolean:
						AddTickField(staticText, item2.PropertyName, item2.Label, item2.Tooltip, item2.ParamatersClass, false, null);
						break;
					case TypeCode.Int16:
					case TypeCode.Int32:
					case TypeCode.Int64:
					{
						TypeUnit? typeUnit = item2.TypeUnit;
						// A unit is attached only when the item has a TypeUnit; otherwise the
						// field has no unit.
						AddDoubleField(staticText, item2.PropertyName, item2.Label, item2.Tooltip, (!typeUnit.HasValue) ? null : base.UnitsAdapter.Units[typeUnit.Value], item2.ParamatersClass, false, null);
						break;
					}
					case TypeCode.Double:
					case TypeCode.Decimal:
					{
						TypeUnit? typeUnit = item2.TypeUnit;
						AddDoubleField(staticText, item2.PropertyName, item2.Label, item2.Tooltip, (!typeUnit.HasValue) ? null : base.UnitsAdapter.Units[typeUnit.Value], item2.ParamatersClass, false, null);
						break;
					}
					}
				}
			}
		}
	}
}
