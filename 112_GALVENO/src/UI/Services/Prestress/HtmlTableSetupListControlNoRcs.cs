/*
 * Builds the overview table for ChapterProtocolOverView when disableRcsCheck is true. It has the
 * first six columns of HtmlTableSetupListControl in the same order, without the check value and
 * result columns. The text columns pass the same "" and true arguments as they do there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// A table with current items
	/// </summary>
	public class HtmlTableSetupListControlNoRcs : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		/// <summary>
		/// Expected to be non-null. Table calls Count() on it and passes it on to SimpleTable
		/// without copying it here.
		/// </summary>
		IEnumerable<DesignMemberViewModel> designMemberViewModels;

		/// <summary>
		/// Constructor
		/// </summary>
		public HtmlTableSetupListControlNoRcs (ResourceDictionary resources, IEnumerable<DesignMemberViewModel> designMemberViewModels) : base(resources) 
		{
			this.designMemberViewModels = designMemberViewModels;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Name", PrideZa.Translation.Resources.DictionaryTendonDesigner_BeamName, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Description = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Description", PrideZa.Translation.Resources.DictionaryTendonDesigner_Description, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Type = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TypeName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Type, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Members = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("MembersName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Members, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Tendons = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TendonsName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Tendons, null, "", true);
			// Validity is the only column in this table that has a converter.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition IsValid = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("IsValid", PrideZa.Translation.Resources.DictionaryTendonDesigner_Valid, new CheckSmileImageConverter());

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(Name);
			headerColumnCollection.Add(Description);
			headerColumnCollection.Add(Type);
			headerColumnCollection.Add(Members);
			headerColumnCollection.Add(Tendons);
			headerColumnCollection.Add(IsValid);
						
			// An empty sequence gives null, so the chapter shows no table. For two members, the
			// two-item sequence is handed to SimpleTable together with the six columns.
			if (designMemberViewModels.Count() == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(designMemberViewModels, headerColumnCollection) { UseAlternatingRowBackground = true };

		}
	}
}
