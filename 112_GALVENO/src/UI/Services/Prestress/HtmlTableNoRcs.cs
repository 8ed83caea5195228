/*
 * Builds a one-row table for a single design member, used by ChapterProtocolDesignBeam when
 * disableRcsCheck is true. It has five columns: description, type name, member names, tendon names
 * and validity; only the validity column has a converter, CheckSmileImageConverter. The member is
 * wrapped in a one-item list because SimpleTable is built from a collection of rows.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableNoRcs : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		/// <summary>
		/// Set by the constructor; a null value makes Table return null.
		/// </summary>
		DesignMemberViewModel designMemberViewModel;

		public HtmlTableNoRcs(ResourceDictionary resources, DesignMemberViewModel designMemberViewModel) : base(resources) 
		{
			this.designMemberViewModel = designMemberViewModel;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// These bindings are literal strings, so the compiler does not check them. They must
			// match property names on DesignMemberViewModel.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Description", PrideZa.Translation.Resources.DictionaryTendonDesigner_Description);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Type = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TypeName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Type);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Members = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("MembersName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Members);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition Tendons = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("TendonsName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Tendons);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition IsValid = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("IsValid", PrideZa.Translation.Resources.DictionaryTendonDesigner_Valid, new CheckSmileImageConverter());

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(Name);
			headerColumnCollection.Add(Type);
			headerColumnCollection.Add(Members);
			headerColumnCollection.Add(Tendons);
			headerColumnCollection.Add(IsValid);

			// A null member gives a null table, and the chapter then adds nothing. When a member
			// is set, the list below holds exactly that one item.
			if (designMemberViewModel == null)
				return null;

			List<DesignMemberViewModel> items = new List<DesignMemberViewModel>() { designMemberViewModel };

			if (items.Count == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(items, headerColumnCollection) { UseAlternatingRowBackground = true };
		}
	}
}
