/*
 * Builds a default cleat cross section. An angle profile is chosen by design code from a fixed
 * table and name, made with the given steel material, and wrapped as simple rolled beam section
 * data.
 */
using System;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using SyneLin.WsLibCssService.Codes;
using SyneLin.WsLibCssService.Css;
using SyneLin.WsLibCssService.SectionGeometry;
using SyneLin.WsLibCssService.SectionStability.Css;
using SyneLin.WsLib;
using SyneLin.WsService.Project.Css;
using SyneLin.Common;
using CI.Common;
using SyneLin.OpenModel.Project;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Default project helper class
	/// </summary>
	public static class ProjectDefaultsHelper
	{
        #region Create Cleate

        public static CrossSectionData CreateDefaultCleat(MaterialMprlData steelMaterial, CodeType designCode)
        {
            LibItemData li;

            // AISC and CAN each have their own angle and table; every other code uses the profile
            // in the final branch.
            if (designCode == CodeType.AISC)
            {
                // The third argument is null in all three branches, so only the table, the profile
                // name and the material differ.
                li = SimpleCssFactory.CreateSimpleRolledData(new CssMprlData()
                {
                    FormCode = "Angle",
                    Name = "L3X3X1/4",
                    TableId = new System.Guid("908eb75d-f790-43c7-8ebe-bed8be35c04a")
                }, steelMaterial, null);
            }
            else if (designCode == CodeType.CAN)
            {
                li = SimpleCssFactory.CreateSimpleRolledData(new CssMprlData()
                {
                    FormCode = "Angle",
                    Name = "L76x76x6.4",
                    TableId = new Guid("f5b6cc0f-cddf-4f11-8a71-fa30614d3d6b")
                }, steelMaterial, null);
            }
            else // CEC and others
            {
                li = SimpleCssFactory.CreateSimpleRolledData(new CssMprlData()
                {
                    FormCode = "Angle",
                    Name = "L80X6",
                    TableId = new System.Guid("1D72030A-D9D1-4165-98EB-D5DEEA740A04")
                }, steelMaterial, null);
            }

            // The library id is always the simple rolled library, which matches how li was built,
            // and the type is a beam section.
            CrossSectionData defaultCleat = new CrossSectionData()
            {
                LibraryId = SyneLin.WsLibCssService.Lib.CssItem_GUID.SimpleRolled,
                LibData = li,
                CssType = (MaterialType)MaterialType.SectionCssBeam
            };
            
            return defaultCleat;
        }
        #endregion



    }
}
