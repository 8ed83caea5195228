/*
 * Writes the design-group chapters of the HTML report, one public method per group kind. Each
 * method takes its groups and localized title from the ProtocolModel and wraps the output in a
 * chapter div with a header and a fixed element id. The general and other-material lists each
 * render one table. The concrete 1D, concrete 2D and steel lists go through WriteDGDrawing, which,
 * depending on the design-group drawing setting, either renders one table or writes a picture per
 * group beside that group's one-row table. The caller opens and closes the chapter div, while
 * WriteDGDrawing opens and closes the inner expanded div.
 */
using CI.ProjectData;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Properties;
using GALVENO.UI.StructModel.HtmlProtocol.Helpers;
using CI.DataModel;
using System.Collections.Generic;
using System;
using PrideZa.ReportTools.Helpers;
using GALVENO.UI.StructModel.HtmlProtocol;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.DG_DM
{
    public static class DGTable
    {
		public static HelperResult WriteDGListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DGTableTitle", model.RequiredCulture);
            // The fixed id names both the header and the body div, which gets the suffix "1", as
            // in ExCheckMembers1.
            string id = "ExCheckMembers";
			IEnumerable<TableColumnDefinition> columns = DGAndDMTablesColDef.GetDGTableColDef(model.RequiredCulture);
            IEnumerable<IDGViewModel> designGroups = model.GetDGs();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\r\n\t\t<div class=\"expanded\" id=\"");
            
            __writer.Write(id);
            
            __writer.Write("1\">\r\n\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(designGroups, columns), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
});
		}	
        	public static HelperResult WriteDGOtherMaterialListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DGTableTitle", model.RequiredCulture);
            // Uses the same title key and columns as WriteDGListDataTable but a different id, so
            // both chapters can share a page without clashing element ids.
            string id = "ExDGOtherMaterial";
			IEnumerable<TableColumnDefinition> columns = DGAndDMTablesColDef.GetDGTableColDef(model.RequiredCulture);
            IEnumerable<IDGViewModel> designGroups = model.GetDGsOtherMaterial();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\r\n\t\t<div class=\"expanded\" id=\"");
            
            __writer.Write(id);
            
            __writer.Write("1\">\r\n\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(designGroups, columns), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
});
		}
        public static HelperResult WriteDGConcr1DListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DGConcr1DTableTitle", model.RequiredCulture);
            string id = "ExCheckMembersConcr1D";
            IEnumerable<IDGViewModel> designGroups = model.GetDGConcr1Ds();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\t\t");
             // Uses the overload without columns, so these groups are listed under the concrete 1D
             // column set; WriteDGDrawing writes the body div, and the closing div written after
             // it closes the chapter.
             __writer.Write(DGTable.WriteDGDrawing(model, id, designGroups)); 
            __writer.Write("\r\n\t</div>\r\n");
});
		}	

        
        /// <summary>
        /// Concrete 2D groups; the columns fetched here are passed on to WriteDGDrawing.
        /// </summary>
        public static HelperResult WriteDGConcr2DListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DGConcr2DTableTitle", model.RequiredCulture);
            string id = "ExCheckMembersConcr2D";
			IEnumerable<TableColumnDefinition> columns = DGAndDMTablesColDef.GetDGConcr2DTableColDef(model.RequiredCulture);
            IEnumerable<IDGViewModel> designGroups = model.GetDGConcr2Ds();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\t\t");
             // Passing the 2D column set explicitly reaches the private overload, so both the
             // combined table and the per-group tables use 2D columns.
             __writer.Write(DGTable.WriteDGDrawing(model, id, designGroups, columns)); 
            __writer.Write("\r\n\r\n");
            __writer.Write("\r\n\t</div>\r\n");
});
		}	
            
        /// <summary>
        /// Steel groups; the columns fetched here are not used and the output
        /// goes through WriteDGDrawing.
        /// </summary>
        public static HelperResult WriteDGSteelListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DGSteelTableTitle", model.RequiredCulture);
            string id = "ExCheckMembersSteel";
			IEnumerable<TableColumnDefinition> columns = DGAndDMTablesColDef.GetDGConcr1DTableColDef(model.RequiredCulture);
            IEnumerable<IDGViewModel> designGroups = model.GetDGSteels();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\t\t");
             __writer.Write(DGTable.WriteDGDrawing(model, id, designGroups)); 
            __writer.Write("\r\n\t</div>\r\n");
});
		}	
        public static HelperResult WriteDGDrawing(ProtocolModel model, string id, IEnumerable<IDGViewModel> presentedGroups)
		{
            // Without columns from the caller, groups go under the concrete 1D columns.
            return WriteDGDrawing(model, id, presentedGroups, DGAndDMTablesColDef.GetDGConcr1DTableColDef(model.RequiredCulture));
		}

        /// <summary>
        /// The same columns serve the single combined table and each per-group one-row table.
        /// </summary>
        private static HelperResult WriteDGDrawing(ProtocolModel model, string id, IEnumerable<IDGViewModel> presentedGroups, IEnumerable<TableColumnDefinition> columns)
		{
            return new HelperResult(__writer => {
            


            
            __writer.Write("\t\t<div class=\"expanded\" id=\"");
            
            __writer.Write(id);
            
            __writer.Write("1\">\r\n");
             // With drawing set to None, every presented group goes into one table, including
             // groups whose DesignGroup is null, which the drawing branch below skips.
             if (model.Setting.DesignGroupDrawing == DrawingType.None) { 
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(presentedGroups, columns), model.RequiredCulture)); 
             } 
             else
             {
                 var setting = new SyneLin.WsExpert.StructModelPresent2D.StructModelPresentSetting2D();
                 // dmSize is the picture size, passed as both dimensions to the generators, while
                 // width and height size only the PNG img element. The default draws at 600 and
                 // shows 600x420; Detailed draws at 850 and shows 600x850.
                 double dmSize = 600;
                int width = 600;
                int height = 420;
                if (model.Setting.DesignGroupDrawing == DrawingType.Detailed)
                {
                    dmSize = 850;
                    width = 600;
                    height = 850;
                }
                 foreach (var group in presentedGroups)
                 {
                     // A group without a DesignGroup has nothing to draw and produces no block at
                     // all in drawing mode.
                     if(group.DesignGroup != null)
                    {
                        // Each picture is generated from a list holding only this one group, so
                        // every block shows a single design group.
                        var dgList = new List<ICheckMember>(1);
                        dgList.Add(group.DesignGroup);
                        if(model.UseSvg)
                        {
                            // The file name is the first 8 characters of a new GUID string plus
                            // the extension, so each drawing gets its own file, and the same name
                            // goes into the data attribute that loads it.
                            string svgName = System.Guid.NewGuid().ToString().Substring(0, 8) + ".svg";
                            int widthSvg;
                            int heightSvg;
                            // Unlike the PNG branch, the displayed size comes back from the
                            // generator through widthSvg and heightSvg rather than from the fixed
                            // width and height.
                            model.GenerateDGPictureSVG(dmSize, dmSize, string.Empty, setting, dgList, svgName, out widthSvg, out heightSvg);
            
            __writer.Write("\t\t\t\t<div class=\"compactBlock\">\r\n\t\t\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(new [] {group}, columns), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t\t<object data=\"");
            
            __writer.Write(svgName);
            
            __writer.Write("\" type=\"image/svg+xml\" style=\"width:");
            
            __writer.Write(String.Format("{0}", widthSvg));
            
            __writer.Write("px; height:");
            
            __writer.Write(String.Format("{0}", heightSvg));
            
            __writer.Write("px; margin-top:10px; margin-bottom:10px;\"></object>\r\n\t\t\t\t</div>\r\n");
            
                        }
                        else
                        {
                            string dgName = System.Guid.NewGuid().ToString().Substring(0, 8) + ".png";        
                    // The PNG is generated at dmSize by dmSize and shown at the fixed width and
                    // height chosen above, so a Detailed picture drawn at 850x850 is shown at
                    // 600x850.
                    model.GenerateDGPicture(dmSize, dmSize, string.Empty, setting, dgList, dgName);
            
            __writer.Write("\t\t\t\t<div class=\"compactBlock\">\r\n\t\t\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(new [] {group}, columns), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t\t<img src=\"");
            
            __writer.Write(dgName);
            
            __writer.Write("\" width=\"");
            
            __writer.Write(width);
            
            __writer.Write("\" height=\"");
            
            __writer.Write(height);
            
            __writer.Write("\" alt=\"DG\"/>\r\n\t\t\t\t</div>\r\n");
            
                        }
                    }
                 }
             } 
            // Closes the expanded div opened at the start of this method.
            __writer.Write("\t</div>\r\n");
});
		}
        
	}
}
