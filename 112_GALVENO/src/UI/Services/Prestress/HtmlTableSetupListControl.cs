/*
 * Builds the overview table that lists the design members of the sequence, used by
 * ChapterProtocolOverView when disableRcsCheck is false. It defines eight columns: name,
 * description, type name, member names, tendon names, validity, check value and result. The
 * sequence itself is passed to SimpleTable, with no copy made here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// A table with current items
	/// </summary>
	public class HtmlTableSetupListControl : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		/// <summary>
		/// Set by the constructor and expected to be non-null, because Table calls Count() on it.
		/// </summary>
		IEnumerable<DesignMemberViewModel> designMemberViewModels;

		/// <summary>
		/// Constructor
		/// </summary>
		public HtmlTableSetupListControl (ResourceDictionary resources, IEnumerable<DesignMemberViewModel> designMemberViewModels) : base(resources) 
		{
			this.designMemberViewModels = designMemberViewModels;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// The first column binds to "Name" under the DictionaryTendonDesigner_BeamName header;
			// the single-member tables have no such column.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Name", PrideZa.Translation.Resources.DictionaryTendonDesigner_BeamName, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Description = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Description", PrideZa.Translation.Resources.DictionaryTendonDesigner_Description, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Type = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TypeName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Type, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Members = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("MembersName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Members, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Tendons = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TendonsName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Tendons, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition IsValid = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("IsValid", PrideZa.Translation.Resources.DictionaryTendonDesigner_Valid, new CheckSmileImageConverter());
			// This header comes from DictionaryTendonDesigner_CheckValue, whereas HtmlTableRcs
			// takes its check header from the "Value" resource key.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Check = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryTendonDesigner_CheckValue, new CheckValueConverter(), "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Result = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatusOverview, new CheckSmileImageConverter());

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(Name);
			headerColumnCollection.Add(Description);
			headerColumnCollection.Add(Type);
			headerColumnCollection.Add(Members);
			headerColumnCollection.Add(Tendons);
			headerColumnCollection.Add(IsValid);
			headerColumnCollection.Add(Check);
			headerColumnCollection.Add(Result);
						
			// For a collection, Count() reads its Count; any other sequence is enumerated to the
			// end, and a deferred query is evaluated here separately from any later enumeration.
			// An empty sequence returns null, so the overview chapter adds no table.
			if (designMemberViewModels.Count() == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(designMemberViewModels, headerColumnCollection) { UseAlternatingRowBackground = true };

		}
	}
}
