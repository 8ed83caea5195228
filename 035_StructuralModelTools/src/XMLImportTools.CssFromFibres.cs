namespace StructuralModelTools
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public partial class XMLImportTools
    {
        /// <summary>
        /// Creates a general cross-section from the fibre definition of the stored cross-section,
        /// if the kind of the cross-section and its catalog item are supported.
        /// </summary>
        /// <param name="nodesDef">All container for definition of all cross-sections created by CrossSectionToolsClass.AddCrossSectionEntityToXMLWriter.</param>
        /// <param name="ns">Namespace of ST IDEA.</param>
        /// <param name="csss">CrossSection (containing all members) containing cross-sections.</param>
        /// <param name="css">Cross-section defintion itself.</param>
        /// <param name="ideCss">Cross-section code, during import of the model.</param>
        /// <param name="idMaterials">List of all materials in the CSS.</param>
        /// <param name="cssFactory">Cross-section factory.</param>
        /// <param name="matFactory">Material factory.</param>
        /// <param name="mapMaterials">Mapping material names (group in ST that was imported) to ICrossSection materials.</param>
        /// <param name="missingParamHint">Hint where it is used, i.e., "structure", "node".</param>
        /// <param name="cssData">Kind of the cross-section that is beeing read from this structure.</param>
        /// <param name="cssType">GENERAL.</param>
        /// <param name="cssCatalogItem">Steel, composite steel+concrete, etc.</param>
        /// <param name="recalculateGeneralCrossSection">Provide if solver should be used to calculate general CI.ICrossSection (to provide properties as, gyration, area, moment of inertia, etc.).</param>
        /// <returns>Created CI.ICrossSection.</returns>
        private static ICrossSection CreateGeneralSteelIdeaCssFromFibres(
            XElement nodesDef,
            XNamespace ns,
            XElement csss,
            XElement css,
            int ideCss,
            IList<int> idMaterials,
            ICssFactory cssFactory,
            IMaterialFactory matFactory,
            IDictionary<int, IMaterial> mapMaterials,
            string missingParamHint,
            string cssData,
            string cssType,
            string cssCatalogItem,
            Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
        {
            cssType = cssType.Trim(' ');
            bool isValid = false;
            // Only {CSSGEN} and {CSSFCTN} can pass. Any other kind, including null, leaves isValid
            // false, so the method returns null.
            if (cssData == "{CSSGEN}")
            {
                isValid = cssCatalogItem == "{STEEL}" || cssCatalogItem == "{MGROUP}";
            }
            else if (cssData == "{CSSFCTN}")
            {
                // Fibre-based sections accept many more catalog items than general ones.
                isValid = cssCatalogItem == "{STEEL}" ||
                    cssCatalogItem == "{MGROUP}" ||
                    cssCatalogItem == "{MGROUPFIB}" ||
                    cssCatalogItem == "{COMP}" ||
                    cssCatalogItem == "{CONSTR}" ||
                    cssCatalogItem == "{INHOM}" ||
                    cssCatalogItem == "{SANDWICH}" ||
                    cssCatalogItem == "{PRESTRFIB}" ||
                    cssCatalogItem == "{GASCYLFIB}" ||
                    cssCatalogItem == "{COMPDEF}" ||
                    cssCatalogItem == "{STRANDGROUP}";
            }

            if (isValid)
            {
                IDictionary<int, IList<FibreSettings>> paramCssGen = null;
                // The fibre parametrization comes back through paramCssGen so that the
                // recalculation callback can use it.
                ICrossSection result = CreateIdeaCssFromFibres(
                    nodesDef,
                    ns,
                    csss,
                    css,
                    ideCss,
                    idMaterials,
                    cssFactory,
                    matFactory,
                    mapMaterials,
                    null, // used only for composite css
                    missingParamHint,
                    true,
                    out paramCssGen);

                // A section is accepted only if it has at least one boundary surface. If a
                // recalculation callback is given, its false result also rejects the section;
                // without a callback the section is returned without recalculation.
                if (
                    result != null && 
                    result.Boundaries != null && 
                    result.Boundaries.Surfaces.Count() > 0 && 
                    (recalculateGeneralCrossSection == null || recalculateGeneralCrossSection(result, paramCssGen)))
                {
                    return result;
                }
            }

            // Null covers unsupported kinds, sections without surfaces and failed recalculation
            // alike.
            return null;
        }

        /// <summary>
        /// Builds a cross-section from the fibre parametrization stored under css. Returns null
        /// when the material reference cannot be resolved or no parametrization remains after
        /// filtering.
        /// </summary>
        private static ICrossSection CreateIdeaCssFromFibres(
            XElement nodesDef, 
            XNamespace ns,
            XElement csss, 
            XElement css, 
            int ideCss, 
            IList<int> idMaterials,
            ICssFactory cssFactory, 
            IMaterialFactory matFactory, 
            IDictionary<int, IMaterial> mapMaterials,
            IList<CssFibre> usedCssFibres,
            string missingParamHint,
            bool moreComponentAvailable,
            out IDictionary<int, IList<FibreSettings>> paramCssGen)
        {
            // The out value is set first so it is null on every path that returns null.
            paramCssGen = null;
            // An empty value means the reference could not be resolved, so an error node is
            // recorded.
            string nCss = NS_IDEACONNECTION.CssHelperFunctions.GetElementValue(ns, csss, "material", nodesDef, "type", "id", true, missingParamMsg, missingParamHint);
            if (nCss == string.Empty)
            {
                // couldnt locate material id
                NS_IDEACONNECTION.HelperFunctions.AddXmlErrorNodeForElement(nCss, "material", css.Name, missingParamMsg);
            }
            else
            {
                // The resolved value is the local name of the child element of css that holds the
                // fibre data.
                XElement cssDetails = css.Element(ns + nCss);
                paramCssGen = XMLExportTools.ReadGeneralCssParametrization(nodesDef, cssDetails);
                // Filtering can leave no parametrization, and then null is returned.
                paramCssGen = XMLExportTools.FilterParams(paramCssGen, usedCssFibres);
                if (paramCssGen != null)
                {
                    return XMLExportTools.GetCrossSectionFromIdeaCss(paramCssGen, ideCss, idMaterials, cssFactory, matFactory, mapMaterials, moreComponentAvailable);
                }
            }

            return null;
        }
    }
}
