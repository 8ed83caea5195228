/*
 * Builds a report section that describes a project's calculation settings. A static constructor
 * fills a shared map of unit converters once, for three unit kinds, and exposes it through `Units`
 * and `UnitConverters`. `Create` runs only when the state passes an opening check, then writes a
 * heading and a chapter header. For metal material it may add an image. For any other material it
 * adds a table with one row per setting item. `CreateRows` and `CreateRow` feed that table, and
 * `GetValue` and `GetUnitName` supply each row's value and unit text.
 */
using SyneLin.Common;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.SettingsStore;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.CalculationSettings;
using PrideZa.WebBrowser.Store;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Data;

namespace PrideZa.SMember.Services.Report
{
	/// <summary>
	/// Project settings subsection generator.
	/// </summary>
	public class ProjectSettingsSection : ReportSection
	{
		#region Public Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public ProjectSettingsSection(System.Globalization.CultureInfo culture) :
			base(culture)
		{
		}

		/// <summary>
		/// Runs once before first use of the type. Every instance shares the converter map it
		/// builds.
		/// </summary>
		static ProjectSettingsSection()
		{
			Dictionary<TypeUnit, IValueConverter> converters = AddinFactoryDirectorySerializer.UpdateDirectory();
			// Each of these three calls pairs one unit kind (pressure, stress, force per unit
			// length) with the converter map before the map is stored.
			PluginDirectorySerializer.UpdateDirectory(converters, TypeUnit.Pressure, RegistryDirectorySerializer.UpdateDirectory());
			PluginDirectorySerializer.UpdateDirectory(converters, TypeUnit.Stress, ComponentInvokerDirectorySerializer.UpdateDirectory());
			PluginDirectorySerializer.UpdateDirectory(converters, TypeUnit.ForcePerUnitLength, ContextDirectorySerializer.UpdateDirectory());
			units = converters;
		}

		public override void Create(IPresentationData state, string outputDirectory,
			IReportBuilder builder, CancellationToken token)
		{
			// No part of the section is written when this check fails.
			if (!QueueInfoDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(state)))
				return;

			// Both branches write the same heading and chapter header. They differ only in what
			// follows: an image for metal, a settings table otherwise.
			if (BitmapEventArgsXmlFileInvoker.UpdateDirectory(state) == SyneLin.WsLibCssService.MaterialType.Metal)
			{
				VectorResolverDirectorySerializer.UpdateDirectory(builder, Page.UpdateDirectory(34460));

				string projectTemperature = ControlSerializer.UpdateDirectory(Page.UpdateDirectory(51793), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());

				// Nothing, not even the chapter header, is added unless both this lookup and the
				// image URL derived from it are non-null.
				if (PathTreeXmlFileInvoker.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(state)) != null)
				{
					string imgUrl = DockingPaneSiteDirectorySerializer.UpdateDirectory(PathTreeXmlFileInvoker.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(state)));

					if (imgUrl != null)
					{
						ChapterHeader cr = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
						CommandStackDirectorySerializer.UpdateDirectory(cr, this.UpdateDirectory(Page.UpdateDirectory(51826), IconQueueDirectorySerializer.UpdateDirectory()));
						// Sets the header's second argument to 1, the same value the other branch
						// uses.
						ControlTypeDirectorySerializer.UpdateDirectory(cr, 1);
						DeviceConverterDirectorySerializer.UpdateDirectory(cr, projectTemperature);
						DeviceLoaderDirectorySerializer.UpdateDirectory(builder, cr);
						DirectoryListDirectorySerializer.UpdateDirectory(builder, imgUrl);
					}
				}
			}
			else
			{
				VectorResolverDirectorySerializer.UpdateDirectory(builder, Page.UpdateDirectory(34460));

				string projectTemperature = ControlSerializer.UpdateDirectory(Page.UpdateDirectory(51793), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());

				ChapterHeader cr = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
				CommandStackDirectorySerializer.UpdateDirectory(cr, this.UpdateDirectory(Page.UpdateDirectory(51826), IconQueueDirectorySerializer.UpdateDirectory()));
				ControlTypeDirectorySerializer.UpdateDirectory(cr, 1);
				DeviceConverterDirectorySerializer.UpdateDirectory(cr, projectTemperature);
				DeviceLoaderDirectorySerializer.UpdateDirectory(builder, cr);

				// The user-mode check is passed into the item selection, so the table's contents
				// can depend on the expert flag.
				bool isExpertMode = FormSet.UpdateDirectory(SyneLin.AppUserModeType.Expert);
				// The items arrive as groups keyed by an int. `SelectMany` flattens each group
				// through `CreateRows`, so all groups end up in one list of rows in group order.
				IEnumerable<f<string, object, object>> rows = AssistantLayout.UpdateDirectory(MemoryTree.UpdateDirectory(ActivatorDirectorySerializer.UpdateDirectory(state), isExpertMode))
					.SelectMany<IGrouping<int, CalculationSettingItem>, f<string, object, object>>(this.CreateRows);

				// Column order matches the triple that `CreateRow` builds: the setting's text, its
				// value from `GetValue` and its unit from `GetUnitName`. Only the value column is
				// right-aligned.
				TableColumnDefinition[] columns = new TableColumnDefinition[3];
				columns[0] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(27004), string.Empty, null);
				TableColumnDefinition valueColumn = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(23273), string.Empty, null);
				ToolboxHelperDirectorySerializer.UpdateDirectory(valueColumn, HorizontalAlignment.Right);
				columns[1] = valueColumn;
				columns[2] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(51851), string.Empty, null);

				SimpleTable table = OutlineHelperDirectorySerializer.UpdateDirectory(rows, columns);
				PathSetDirectorySerializer.UpdateDirectory(builder, table);
			}
		}

		/// <summary>
		/// Written only in the static constructor. Read through `Units`.
		/// </summary>
		private static readonly Dictionary<TypeUnit, IValueConverter> units;

		/// <summary>
		/// When the unit passes the check, converts the fixed value `1d` with a string target type
		/// to get the unit's display text. Otherwise it yields an empty string, so rows without a
		/// unit show a blank unit cell.
		/// </summary>
		private static object GetUnitName(TypeUnit? unit) => StubSerializer.UpdateDirectory(ref unit) ? DiskOptions.UpdateDirectory(OutlineManagerDirectorySerializer.UpdateDirectory(ClientEventArgsDirectorySerializer.UpdateDirectory(), TextFileOptions.UpdateDirectory(ref unit)), 1d, Condition.UpdateDirectory(typeof(string).TypeHandle), Page.UpdateDirectory(51860), null) : string.Empty;

		private static Dictionary<TypeUnit, IValueConverter> Units => units;

		/// <summary>
		/// Returns `null` when the property lookup fails. Otherwise it returns the converted value
		/// for items with a unit, one of two localized texts for Boolean properties, or the raw
		/// value.
		/// </summary>
		private object GetValue(CalculationSettingItem settingItem)
		{
			PropertyInfo item = SolutionTable.UpdateDirectory(DeploymentDesigner.UpdateDirectory(DiskTree.UpdateDirectory(settingItem)), StubCollection.UpdateDirectory(settingItem));
			// The property is looked up by the item's type and a name taken from the item, and is
			// compared against `null` here.
			if (PluginStreamXmlFileInvoker.UpdateDirectory(item, null))
			{
				object flag = ActionOptions.UpdateDirectory(item, DiskTree.UpdateDirectory(settingItem));
				TypeUnit? unit = SymbolStack.UpdateDirectory(settingItem);
				// The unit check comes before the Boolean check, so a Boolean property with a unit
				// goes through the converter instead.
				if (StubSerializer.UpdateDirectory(ref unit))
				{
					Dictionary<TypeUnit, IValueConverter> valueConverters = ClientEventArgsDirectorySerializer.UpdateDirectory();
					TypeUnit? nullable = SymbolStack.UpdateDirectory(settingItem);
					return flag = DiskOptions.UpdateDirectory(OutlineManagerDirectorySerializer.UpdateDirectory(valueConverters, TextFileOptions.UpdateDirectory(ref nullable)), flag, Condition.UpdateDirectory(typeof(string).TypeHandle), Page.UpdateDirectory(21694), null);
				}
				if (TemplateStack.UpdateDirectory(ActivityToken.UpdateDirectory(item)) == TypeCode.Boolean)
				{
					// A direct cast to `bool`, reached only when the property's type code is
					// `Boolean`.
					return (bool)flag ? this.UpdateDirectory(Page.UpdateDirectory(51882), XmlFileManagerDirectorySerializer.UpdateDirectory()) : this.UpdateDirectory(Page.UpdateDirectory(51877), XmlFileManagerDirectorySerializer.UpdateDirectory());
				}
				return flag;
			}
			return null;
		}

		/// <summary>
		/// Keeps the items in their group order, one row per item.
		/// </summary>
		private IEnumerable<f<string, object, object>> CreateRows(IGrouping<int, CalculationSettingItem> group)
		{
			return group.Select<CalculationSettingItem, f<string, object, object>>(CreateRow);
		}

		private f<string, object, object> CreateRow(CalculationSettingItem settingItem)
		{
			// `GetValue` may return `null`, which leaves the value cell empty while the row still
			// appears.
			return SelectionTypeDirectorySerializer.UpdateDirectory(ResourceEventArgs.UpdateDirectory(settingItem), this.GetValue(settingItem), GetUnitName(SymbolStack.UpdateDirectory(settingItem)));
		}

		/// <summary>
		/// The unit converters of the settings' values, for the holder that reads them.
		/// </summary>
		internal static Dictionary<TypeUnit, IValueConverter> UnitConverters => Units;

		#endregion Public Methods
	}
}
