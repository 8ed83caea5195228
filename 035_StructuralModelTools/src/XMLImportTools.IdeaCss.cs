/*
 * Builds one cross-section from an imported section type code or catalog label, a dictionary of
 * named dimensions and a material id. The material comes from the supplied id map, with the
 * factory's steel as a fallback. Matching the type picks a single cssFactory call, which receives
 * the dimensions, the material and the section id.
 */
#region

using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using System;
using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.StructuralElements;
using GALVENO.StructModel.Common;
using CI.Geometry2D;

#endregion

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {

        #region Private Methods

        /// <summary>
        /// Tests each type code and label pair in a fixed order, and the first match wins. Each
        /// dimension is read with the dictionary indexer, so a missing key such as "tw" throws
        /// KeyNotFoundException.
        /// </summary>
        private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateIdeaCss(string cssType, string cssCatalogItem,
            IDictionary<string, double> paramCss, int ideCss, int ideMaterial, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, IMaterialFactory matFactory,
            IDictionary<int, IMaterial> mapMaterials)
        {
            IMaterial mat = null;
            // An unknown material id does not stop the import: a warning is logged and steel is
            // used instead.
            if (!mapMaterials.TryGetValue(ideMaterial, out mat))
            {
                GlobalLog.AddWarningFormat($"CSS {actualCssName} has no valid material assigned, default material ids used.");
                mat = matFactory.GetSteel();
            }
            // Only spaces are trimmed, and the string comparisons below are case-sensitive, so
            // "cs_rectangle" or a tab-padded label finds no match.
            cssType = cssType.Trim(' ');
            cssCatalogItem = cssCatalogItem.Trim(' ');
            // Either field alone is enough. For example, type "X" with the label "Rectangular
            // solid" still gives a rectangle.
            if (cssType == "CS_RECTANGLE" || cssCatalogItem == "Rectangular solid")
            {
                return cssFactory.CreateRectangularByDimensions(paramCss["h"], paramCss["b"], mat, ideCss);
            }
            else if (cssType == "CS_COMPLEX_TUBE" || cssCatalogItem == "Rectangular tube")
            {
                return cssFactory.CreateComplexTube(paramCss["b"], paramCss["w"], paramCss["hw"], paramCss["ht"], paramCss["tf"], paramCss["tt"], mat, ideCss);
            }
            else if (cssType == "CS_CIRCLE" || cssCatalogItem == "Round solid")
            {
                return cssFactory.CreateCircularByDimensions(paramCss["d"], mat, ideCss);
            }
            else if (cssType == "CS_ISECTION" || cssCatalogItem == "I")
            {
                return cssFactory.CreateISectionByDimensions(paramCss["h"], paramCss["b"], paramCss["tw"], paramCss["tf"], mat, ideCss);
            }
            else if (cssType == "CS_ANGLE" || cssCatalogItem == "Angle")
            {
                return cssFactory.CreateAngle(paramCss["b"], paramCss["h"], paramCss["tf"], paramCss["tw"], mat, ideCss);
            }
            else if (cssType == "CS_CHANNEL" || cssCatalogItem == "U")
            {
                double width = paramCss["b"];
                double height = paramCss["h"];
                double flangeThickness = paramCss["tf"];
                double webThickness = paramCss["tw"];
                return cssFactory.CreateAngle(width, webThickness, width - flangeThickness, height, mat, ideCss);
            }
            else if (cssType == "CS_CIRCLE_TUBE" || cssCatalogItem == "Round hollow")
            {
                return cssFactory.CreateCircleHollow(paramCss["h"], paramCss["b"], mat, ideCss);
            }


            // Any unrecognised type and label pair ends here, so callers must handle a null
            // section.
            return null;
        }

        #endregion
    }
}
