/*
 * Builds the table for the check positions chapter. Table returns null when the view model is null
 * or yields no items. Otherwise it copies the items into a List<object> and defines four columns:
 * description, total position through GLConverter, check value through CheckValueConverter, and
 * result through CheckSmileImageConverter. The view model is enumerated as the source of rows, and
 * three of the column bindings name members of CheckPositionViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlSlicePosition : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		CheckPositionsViewModel checkPositionsViewModel;

		public HtmlSlicePosition(ResourceDictionary resources, CheckPositionsViewModel checkPositionsViewModel) : base(resources) 
		{
			this.checkPositionsViewModel = checkPositionsViewModel;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// Returning here skips building the columns when there is nothing to show. Any stops
			// at the first item it finds.
			if (checkPositionsViewModel == null || !checkPositionsViewModel.Any())
				return null;

			// This column binds by the literal "Description", while the other three use nameof. So
			// only those three follow a rename of CheckPositionViewModel members.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Description", PrideZa.Translation.Resources.DictionaryTendonDesigner_Description);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Position = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(CheckPositionViewModel.TotalPosition), PrideZa.Translation.Resources.DictionaryTendonDesigner_TotalPosition, new GLConverter(), "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition CheckValue = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(CheckPositionViewModel.CheckValue), PrideZa.Translation.Resources.DictionaryTendonDesigner_CheckValue, new CheckValueConverter(), "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Result = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(CheckPositionViewModel.Result), PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatusOverview, new CheckSmileImageConverter());

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(Name);
			headerColumnCollection.Add(Position);
			headerColumnCollection.Add(CheckValue);
			headerColumnCollection.Add(Result);

			var items = new List<object>();
			// The rows go into a new list, so items added to the view model after this call are
			// not in it.
			items.AddRange(checkPositionsViewModel);

			if (items.Count == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(items, headerColumnCollection) { UseAlternatingRowBackground = true };
		}
	}
}
