using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// Column layouts for the SIA material report tables, laid out as the Eurocode ones. The first
	/// argument of each TableColumnDefinition is the property read from the SIA row view model.
	/// </summary>
	public static class MaterialSIATableColDef
	{
		/// <summary>
		/// Columns for structural steel rows, bound to MaterialSIASteelTableVM.
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialSteelSIAColDef(CultureInfo requiredCulture)
		{
			ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
			StressConverter stress = new StressConverter();
			CoeffConverter rat = new CoeffConverter();
			UnitWeightConverter unitWeight = new UnitWeightConverter();
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
				new TableColumnDefinition("Fy", ProtocolHelpersCs.WriteSubscriptValue("f", "y"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Fu", ProtocolHelpersCs.WriteSubscriptValue("f", "u"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("E", "E", stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2}
			};
		}

		/// <summary>
		/// Columns for concrete rows, bound to MaterialSIAConcreteTableVM.
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialConcreteSIAColDef(CultureInfo requiredCulture)
		{
			ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
			StressConverter stress = new StressConverter();
			CoeffConverter rat = new CoeffConverter();
			UnitWeightConverter unitWeight = new UnitWeightConverter();
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
				new TableColumnDefinition("Fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Fcm", ProtocolHelpersCs.WriteSubscriptValue("f", "cm"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Fctk005", ProtocolHelpersCs.WriteSubscriptValue("f", "ctk,0.05"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Fctk095", ProtocolHelpersCs.WriteSubscriptValue("f", "ctk,0.95"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Ecm", ProtocolHelpersCs.WriteSubscriptValue("E", "cm"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2}
			};
		}

		/// <summary>
		/// Columns for reinforcement rows, bound to MaterialSIAReinfTableVM.
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialReinfSIAColDef(CultureInfo requiredCulture)
		{
			ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
			StressConverter stress = new StressConverter();
			CoeffConverter rat = new CoeffConverter();
			UnitWeightConverter unitWeight = new UnitWeightConverter();
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
				new TableColumnDefinition("Fsk", ProtocolHelpersCs.WriteSubscriptValue("f", "sk"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Ftk", ProtocolHelpersCs.WriteSubscriptValue("f", "tk"), stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("E", "E", stress){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right},
				new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2}
			};
		}

		/// <summary>
		/// Columns for prestressing steel rows, bound to MaterialSIAPrestressSteelTableVM.
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialPrestressSteelSIAColDef(CultureInfo requiredCulture)
		{
			ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
			StressConverter stress = new StressConverter();
			UnitWeightConverter unitWeight = new UnitWeightConverter();
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
				new TableColumnDefinition("Fpk", ProtocolHelpersCs.WriteSubscriptValue("f", "pk"), stress){HorizontalAlignment = HorizontalAlignment.Center},
				new TableColumnDefinition("Fp01k", ProtocolHelpersCs.WriteSubscriptValue("f", "p01k"), stress){HorizontalAlignment = HorizontalAlignment.Center},
				new TableColumnDefinition("E", "E", stress){HorizontalAlignment = HorizontalAlignment.Center},
				new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Center},
				new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2}
			};
		}
	}
}
