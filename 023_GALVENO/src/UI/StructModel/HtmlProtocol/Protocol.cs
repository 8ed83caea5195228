/*
 * Builds an XHTML report by streaming literal markup and helper-built fragments through the
 * template base's Write and WriteLiteral. GenerateHtml writes the document head, then appends
 * sections in a fixed order, each gated by a flag in Model.Setting: project data, loading tables,
 * cross-sections, design members, design groups, materials and bill of materials. Model must be
 * assigned before GenerateHtml runs. The closing body and html tags are written in every case.
 */
using System.Resources;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.HtmlProtocol.Tables;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using GALVENO.UI.Project.HtmlProtocol;
using GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM;
using GALVENO.UI.StructModel.HtmlProtocol.Tables.DG_DM;
using GALVENO.UI.StructModel.Properties;
// ReSharper disable All
#pragma warning disable 1591

namespace GALVENO.UI.StructModel.HtmlProtocol
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using CI.DataModel;
    using CI.BasicTypes.LibraryUnits;
    using SyneLin.Common;

    public class Protocol : HtmlTemplateBase
    {
        public ProtocolModel Model { get; set; }

        /// <summary>
        /// Localized strings are looked up with Model.RequiredCulture, as the cross-section chapter
        /// title below is.
        /// </summary>
        private ResourceManager Res { get { return Resources.ResourceManager; } }

        public override void GenerateHtml()
        {
WriteLiteral(@"<?xml version=""1.0"" encoding=""utf-8""?>
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"">
");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

      Write(ProtocolHelpersCs.WriteHead("Idea Designer", Model.RequiredCulture));

WriteLiteral(@"
<body>
");

    // A warnings-only report skips every section, so the output is just the head and an empty
    // body.
    if (Model.Setting.ReportType != TypeReport.IDEAWarningsOnly)
    {

        if (Model.Setting.PrintProjectData)
        {
            Write(ProjectDataView.WriteProjectTable(Model.ProjectData, Model));
        }
        if (Model.Setting.PrintCombiLG)
        {
            Write(Tables.Loading.WriteResultClassListDataTable(Model));
            Write(Tables.Loading.WriteCombinationListDataTable(Model));
            Write(Tables.Loading.WriteLoadGroupListDataTable(Model));
        }
        if (Model.Setting.PrintCss)
        {
        
WriteLiteral("\t\t\t<div class=\"");

      Write("chapter");

WriteLiteral("\">\r\n");

          Write(ProtocolHelpersCs.WriteChapterHeader1(Res.GetString("CssTableTitle", Model.RequiredCulture), "CSS"));

WriteLiteral("\t\t\t\t\t<div class=\"expanded\" id=\"CSS1\">\r\n");

	// Each cross-section becomes its own compactBlock, headed by its name, inside the expanded div
	// with id CSS1.
	foreach (ICrossSection cs in Model.GetCSS())
	{
		// The name is encoded because it is written straight into the markup as the block heading.
		string csName = ProtocolHelpersCs.EncodeSpecialCharacters(cs.Name);
WriteLiteral("\t\t\t\t\t\t\t\t<div class=\"compactBlock\">\r\n\t\t\t\t\t\t\t\t<h1>");

      Write(csName);

WriteLiteral("</h1>\r\n");

		// Concrete sections use their own table writer; every other type goes through WriteCSS
		// with an empty third argument.
		if (cs.CrossSectionType == CrossSectionType.Concrete)
		{
			Write(CssTable.WriteCSSConcrete(cs, Model));
		}
		else
		{
			Write(CssTable.WriteCSS(cs, Model, ""));
		}
WriteLiteral("\t\t\t\t\t\t\t\t</div>\r\n");

	}
WriteLiteral("\t\t\t\t\t</div>\r\n");

WriteLiteral("\t\t\t</div>\r\n");

        }

        if (Model.Setting.PrintDesignMember)
        {
            Write(DMTable.WriteDMListDataTable(Model));
        }
        if (Model.Setting.PrintDesignGroup)
        {
            // Each design-group table is written only when its list is non-empty, so an empty
            // category leaves no table behind.
            if (Model.GetListDGConcr1D().Count > 0)
                Write(DGTable.WriteDGConcr1DListDataTable(Model));
            if (Model.GetListDGConcr2D().Count > 0)
                Write(DGTable.WriteDGConcr2DListDataTable(Model));
            if (Model.GetListDGSteel().Count > 0)
                Write(DGTable.WriteDGSteelListDataTable(Model));
			if (Model.GetListDG1DOtherMaterial().Count > 0)
				Write(DGTable.WriteDGOtherMaterialListDataTable(Model));
        }
        if (Model.Setting.PrintMaterial)
        {
            Write(MaterialTable.WriteMaterialTable(Model.Material));
        }

        if (Model.Setting.PrintBOM)
        {
            Write(GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM.BOMTable.WriteBOMTable(Model.BOMReport));
        }

    }

// This runs whatever the settings are, which keeps the document well-formed.
WriteLiteral("</body>\r\n</html>\r\n");
    }
    }
}
