/*
 * Builds the one-row table for a single design member that ChapterProtocolDesignBeam uses when
 * disableRcsCheck is false. It has seven columns: the five of HtmlTableNoRcs, plus a check value
 * through CheckValueConverter and a result through CheckSmileImageConverter. Unlike in
 * HtmlTableNoRcs, the text columns here also pass "" and true to TableColumnDefinition.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableRcs : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		DesignMemberViewModel designMemberViewModel;

		public HtmlTableRcs(ResourceDictionary resources, DesignMemberViewModel designMemberViewModel) : base(resources) 
		{
			this.designMemberViewModel = designMemberViewModel;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// Only the columns without CheckSmileImageConverter get the extra "" and true
			// arguments; IsValid and Result use the shorter constructor call.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Description", PrideZa.Translation.Resources.DictionaryTendonDesigner_Description, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Type = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TypeName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Type, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Members = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("MembersName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Members, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Tendons = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TendonsName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Tendons, null, "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition IsValid = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("IsValid", PrideZa.Translation.Resources.DictionaryTendonDesigner_Valid, new CheckSmileImageConverter());
			// This header is looked up under the key "Value" in the inherited resources, so it
			// depends on the dictionaries that the calling chapter merged before creating the
			// table. Every other header comes from PrideZa.Translation.Resources.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Check = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", resources["Value"], new CheckValueConverter(), "", true);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Result = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatusOverview, new CheckSmileImageConverter());

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(Name);
			headerColumnCollection.Add(Type);
			headerColumnCollection.Add(Members);
			headerColumnCollection.Add(Tendons);
			headerColumnCollection.Add(IsValid);
			headerColumnCollection.Add(Check);
			headerColumnCollection.Add(Result);

			// The same rule as in HtmlTableNoRcs applies: a null member gives null, and the
			// chapter adds no table.
			if (designMemberViewModel == null)
				return null;

			List<DesignMemberViewModel> items = new List<DesignMemberViewModel>() { designMemberViewModel };

			if (items.Count == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(items, headerColumnCollection) { UseAlternatingRowBackground = true };
		}
	}
}
