/*
 * Imports cross-section definitions from an XML description into the model. CreateCrossSections
 * resolves the mapped node names once and then walks each cross-section entry. For each entry it
 * remaps the id through the conversion tables and tries a chain of builders (library, catalog
 * parameters, parametrized, stock, fibre polygons, single file) until one returns a cross-section.
 * That result is named and stored in mapCrossSections. GetCrossSectionParamFromXml supplies the
 * type, catalog, item and name strings, GetCssParameters supplies the numeric parameters, and
 * CreateIdeaCssFromParams picks the catalog-specific builder. The message texts and the
 * nonconformity collector are stored in static fields first, so that the helpers called later in
 * this class use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CI.CrossSection;
using GALVENO.StructModel;
using GALVENO.StructModel.IO.XML;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Conversion;
using CI.ServiceTypes;
using CI.Geometry2D;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        /// <summary>
        /// Creates the cross-sections defined in the XML and stores them in mapCrossSections
        /// </summary>
        /// <param name="cssElements">available css and css variables</param>
        /// <param name="tableCss">Table of conversions of css ids</param>
        /// <param name="cssFactory">Factory for new css</param>
        /// <param name="matFactory">Factory for new material</param>
        public static bool CreateCrossSections(XElement defFile, XNamespace ns, XElement cssElements, ISimpleConversionTableID tableCss, ISimpleConversionTableID tableGeneratedCss, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, IDictionary<int, ICrossSection> mapCrossSections, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials, string missingParamMsgInp, string errorMsgInp, string containerMsgInp, string missingMsgInp, Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection, IDictionary<string, IList<Guid>> nonConf = null, bool addSteelCss = true, string missingParamHint = ""
            )
        {
            // These are static fields, so they are set before any branch, including the early
            // general path, so that reporting helpers called during this import use this call's
            // texts and collector.
            nonConformity = nonConf;
            // set the strings of messages
            missingParamMsg = missingParamMsgInp;
            errorMsg = errorMsgInp;
            containerMsg = containerMsgInp;
            missingMsg = missingMsgInp;
            // there is only general cross-sections 
            string general = cssElements.Element(ns + ImportString.CssGenNode).Attribute(ImportString.CssGeneralEntryNode).Value;
            // When the entry node's general attribute equals the General marker, the whole import
            // goes to CreateGeneralCrossSections and the id tables are ignored. Otherwise the same
            // value selects the definition node below.
            if (general == ImportString.General)
            {
                return CreateGeneralCrossSections(defFile, ns, cssElements, cssFactory, mapCrossSections, matFactory, mapMaterials, missingParamMsgInp, errorMsgInp, containerMsgInp, missingMsgInp, nonConf, addSteelCss, missingParamHint);
            }
            // oldMax starts from the largest key reported by either table and stays -1 when
            // tableCss is null. Clashing ids are given oldMax + 1, so with keys up to 10 the first
            // clash becomes 11.
            int oldMax = -1;
            if (tableCss != null)
            {
                oldMax = tableCss.MaxKey();
                if (tableGeneratedCss != null)
                {
                    oldMax = Math.Max(oldMax, tableGeneratedCss.MaxKey());
                }
            }
            // The mapped node names are resolved once against this definition node and reused for
            // every entry. An empty string means the mapping does not define that node.
            XElement cssArray = GetDefinitionNode(ns, defFile, ImportString.CssNode, general);
            var nodeName = GetMappedNodeName(ns, cssElements, ImportString.Name,
               cssArray, ImportString.Native, ImportString.false_, true, missingParamMsg, missingParamHint);
            var nodeType = GetMappedNodeName(ns, cssElements, ImportString.CssTypeEntryNode,
               cssArray, ImportString.CrossSectionType, ImportString.false_, true, missingParamMsg, missingParamHint);
            var nodeParameters = GetMappedNodeName(ns, cssElements, ImportString.CssParametersEntryNode,
               cssArray, ImportString.Parameters, ImportString.false_, true, missingParamMsg, missingParamHint);
            var nodeCatalog = GetMappedNodeName(ns, cssElements, ImportString.CssCatalogEntryNode,
               cssArray, ImportString.CrossSectionCatalog, ImportString.false_, true, missingParamMsg, missingParamHint);
            var nodeCatalogItem = GetMappedNodeName(ns, cssElements, ImportString.CssCatalogItemEntryNode,
               cssArray, ImportString.CatalogItem, ImportString.false_, true, missingParamMsg, missingParamHint);
            // loop of all the css
            var cssEles = cssElements.Elements(ns + ImportString.CssEntryNode);
            foreach (XElement cssEle in cssEles)
            {
                // The id read from the entry is replaced by its converted id whenever tableCss is
                // given, and the converted id is the key in mapCrossSections.
                int css = UtilitiesXml.GetAttributeValueInt(cssEle, ImportString.Ide);
                // if the css is in table already, we should change the Id in this file, because ImportTable contains two tables
                if (tableCss != null)
                {
                    object oldCss = css;
                    // An id not yet in tableCss keeps its own value unless tableGeneratedCss
                    // already converts it. In that case it gets the next free value after oldMax,
                    // avoiding a generated cross-section's id. Either way the pair is added, so a
                    // repeated id later reuses it. Example: id 3 present in the generated table
                    // with oldMax 10 is stored as 3 → 11.
                    if (!tableCss.Convert(css, ref oldCss))
                    {
                        oldCss = css;
                        object generatedCss = -1;
                        if (tableGeneratedCss != null)
                        {
                            if (tableGeneratedCss.Convert(css, ref generatedCss))
                            {
                                // we just add value to not to create the same id, value of css is not important, where there is no conversion
                                oldMax++;
                                oldCss = oldMax;
                            }
                        }
                        tableCss.Add(css, oldCss);
                        // The cast needs the table value to be a boxed int, otherwise it throws
                        // InvalidCastException.
                        css = (int)oldCss;
                    }
                    else
                    {
                        css = (int)oldCss;
                    }
                }

                // default values - empty strings
                string type = string.Empty;
                string catItem = string.Empty;
                string catalog = string.Empty;
                string cssName = string.Empty;
                string material = string.Empty;

                // The empty defaults above are overwritten here. Type, item and catalog stay empty
                // when their mapped node names are empty.
                GetCrossSectionParamFromXml(ns, cssElements, cssEle, nodeName, nodeType, nodeCatalog, nodeCatalogItem, out type, out catItem, out catalog, out cssName);
                // The static actualCssName is the name that the nonconformity reports below refer
                // to.
                actualCssName = cssName;
                ICrossSection cssIdea = null;
                if (nodeParameters == string.Empty)
                {
                    // A missing parameters mapping is only reported, and the entry continues with
                    // an empty parameter set.
                    ReportMissingParameter(nodeParameters, ImportString.CssParametersEntryNode, cssEle.Name, missingParamMsg);
                }
                var elemParam = nodeParameters == string.Empty ? null : cssEle.Element(ns + nodeParameters);
                // An empty dictionary rather than null lets the Count checks below run without
                // null tests.
                var paramCss = elemParam == null ? new Dictionary<string, double>() : GetCssParameters(cssArray, elemParam);
                IList<int> materialIds = GetMaterialIds(cssArray, elemParam);
                // Only the first listed material is used by the single-material builders, and 0 is
                // used when no material is listed.
                int materialId = materialIds == null || materialIds.Count <= 0 ? 0 : materialIds[0];

                // Library catalog entries are built by CreateLibraryCss, which also fills material
                // for the final name. All other branches leave material empty.
                if (catalog == ImportString.LibraryCatalog)
                {
                    // With addSteelCss false, library items and non-concrete entries are recorded
                    // as nonconformities and skipped, so they never reach mapCrossSections.
                    if (!addSteelCss)
                    {
                        AddNonConformity(new Guid(ImportString.NonConformityInvalidLibraryItem), actualCssName);
                        continue;
                    }
                    cssIdea = CreateLibraryCss(type, paramCss, css, materialId, cssFactory, matFactory, mapMaterials, ref material);
                }
                else
                {
                    // Non-concrete entries try the catalog builder (only with parameters), then
                    // the parametrized builder, then the stock builder. Each later one runs only
                    // if the previous returned null.
                    if (!IsConcreteMaterial(materialId, mapMaterials))
                    {
                        if (!addSteelCss)
                        {
                            AddNonConformity(new Guid(ImportString.NonConformityInvalidLibraryItem), actualCssName);
                            continue;
                        }

                        if (paramCss.Count > 0)
                        {
                            cssIdea = CreateIdeaCssFromParams(catalog, type, catItem, paramCss, css, materialId, cssFactory, matFactory, mapMaterials);
                        }

                        if (cssIdea == null)
                        {
                            cssIdea = CreateParametrizedCss(cssArray, ns, cssElements, cssEle, css, materialIds, cssFactory, matFactory, mapMaterials, missingParamHint, catalog, type, catItem, recalculateGeneralCrossSection);
                        }

                        if (cssIdea == null)
                        {
                            cssIdea = CreateStockCss(type, paramCss, css, materialId, cssFactory, matFactory, mapMaterials);
                        }
                    }
                    else if (paramCss.Count > 0)
                    {
                        // Concrete entries with parameters try the catalog builder, then fibres
                        // derived from catalog, type and item. Concrete entries without parameters
                        // go straight to the fallback below.
                        cssIdea = CreateIdeaCssFromParams(catalog, type, catItem, paramCss, css, materialId, cssFactory, matFactory, mapMaterials);

                        if (cssIdea == null)
                        {
                            IList<CssFibre> list = CreateFibresFromParam(catalog, type, catItem);
                            IDictionary<int, IList<FibreSettings>> _;

                            cssIdea = GetFibreComponentPolygonSources(cssArray, ns, cssElements, cssEle, css, materialIds, cssFactory, matFactory, mapMaterials, list, missingParamHint, false, out _);
                        }
                    }
                }

                // Fallback for anything still unbuilt. Without a single-file mapping it tries
                // fibre polygons and reports a missing parameter if that also fails. With one, it
                // reads only an entry that has that child element.
                if (cssIdea == null)
                {
                    var singleFiles = GetMappedNodeName(ns, cssElements, ImportString.CssSingleFileEntryNode, cssArray, ImportString.Path, ImportString.false_, false, missingParamMsg, missingParamHint);
                    if (singleFiles == string.Empty)
                    {
                        IList<CssFibre> list = CreateFibresFromParam(catalog, type, catItem);
                        IDictionary<int, IList<FibreSettings>> _;

                        cssIdea = GetFibreComponentPolygonSources(cssArray, ns, cssElements, cssEle, css, materialIds, cssFactory, matFactory, mapMaterials, list, missingParamHint, false, out _);
                        if (cssIdea == null)
                        {
                            ReportMissingParameter(singleFiles, ImportString.CssSingleFileEntryNode, cssEle.Name, missingParamMsg);
                        }
                    }
                    else
                    {
                        var customSec = cssEle.Element(ns + singleFiles);
                        if (customSec != null)
                        {
                            cssIdea = GetCrossSectionID(cssArray, customSec, css, materialId, cssFactory, matFactory, mapMaterials);
                        }
                    }
                }

                // Entries that no builder produced are skipped without a message here and are
                // absent from the map.
                if (cssIdea != null)
                {
                    // assign the name
                    string crossSectionName = ImportString.CrossSectionArg(cssName, material);
                    // The plain name is assigned first, and the name combined with material by
                    // CrossSectionArg replaces it only when the stored name differs from that
                    // combination.
                    cssIdea.Name = cssName;
                    if (cssIdea.Name != crossSectionName)
                    {
                        cssIdea.Name = crossSectionName;
                    }
                    // The indexer overwrites, so a later entry mapping to the same converted id
                    // replaces the earlier cross-section.
                    mapCrossSections[css] = cssIdea;

                }
            }
            // This path returns true even when entries were skipped. Missing elements or
            // attributes surface as exceptions rather than false.
            return true;
        }

        /// <summary>
        /// Chooses the builder by exact match of the catalog string. It returns null for an unknown
        /// catalog or an empty parameter set, which the caller treats as "try the next builder".
        /// </summary>
        public static ICrossSection CreateIdeaCssFromParams(string cssCata, string cssType, string cssCatalogItem, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
        {
            // No parameters means nothing for a catalog builder to work from, so the caller's next
            // option runs instead.
            if (paramCss.Count < 1)
                return null;
            ICrossSection css = null;
            if (cssCata == Csn1045Constants.Csn1045Cataloc)
            {
                css = Csn1045Constants.CreateCsn1045CssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
                    ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            else if (cssCata == SteelConstants.importingCataloc)
            {
                css = SteelConstants.CreateCssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
                    ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            else if (cssCata == SlenderConstants.SlenderCataloc)
            {
                css = SlenderConstants.CreateCssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
                     ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            else if (cssCata == ConstantsDxfDataSource.Cataloc)
            {
                css = ConstantsDxfDataSource.CreateCssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
                     ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            else if (cssCata == ConstantsCrossSectionGenerator.Catalog)
            {
                css = ConstantsCrossSectionGenerator.CreateCssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
     ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            else if (cssCata == TubeGeneratorConstants.Catalog)
            {
                css = TubeGeneratorConstants.CreateCssFromParams(cssType, cssCatalogItem, paramCss, ideCss,
     ideMaterial, cssFactory, matFactory, mapMaterials);
            }
            return css;
        }

        /// <summary>
        /// Each value comes from the Value attribute of the child named by the mapped node name.
        /// Type, item and catalog are skipped when their name is empty, but the name is always
        /// read. A missing child or attribute therefore throws NullReferenceException.
        /// </summary>
        public static void GetCrossSectionParamFromXml(XNamespace ns, XElement cssElements, XElement css, string snodeName, string snodeType, string snodeCatalog, string snodeCatalogItem, out string cssType, out string cssCatalogItem, out string cssCata, out string cssName)
        {
            // type
            cssType = string.Empty;
            if (snodeType != string.Empty)
            {
                cssType = css.Element(ns + snodeType).Attribute(ImportString.ValueAttribute).Value;
            }
            // catalogue item
            cssCatalogItem = string.Empty;
            if (snodeCatalogItem != string.Empty)
            {
                cssCatalogItem = css.Element(ns + snodeCatalogItem).Attribute(ImportString.ValueAttribute).Value;
            }
            // name of the css as it is not in the library
            cssName = css.Element(ns + snodeName).Attribute(ImportString.ValueAttribute).Value;
            // cross-section catalogue
            cssCata = string.Empty;
            if (snodeCatalog != string.Empty)
            {
                cssCata = css.Element(ns + snodeCatalog).Attribute(ImportString.ValueAttribute).Value;
            }
        }

        //takes element "parameters" and creates a dictinary <parameter name, parameter value>
        public static IDictionary<string, double> GetCssParameters(XElement nodesDef, XElement elemParam)
        {
            // The namespace comes from the parameters element itself, not from the caller's
            // namespace.
            XNamespace ns = elemParam.GetDefaultNamespace();
            // The ParametersDefinition child names which child elements hold each parameter's name
            // and value. When a definition node is given, these names are resolved through its
            // mapping.
            string pName = UtilitiesXml.AttributeValue(elemParam.Element(ns + ImportString.ParametersDefinition), ImportString.Name, ImportString.false_);
            string pValue = UtilitiesXml.AttributeValue(elemParam.Element(ns + ImportString.ParametersDefinition), ImportString.Value, ImportString.false_);
            // find default value for parameters
            if (nodesDef != null)
            {
                pName = UtilitiesXml.GetAttributeMappedValue(pName, ns, nodesDef, ImportString.CrossSectionParametersName, string.Empty, string.Empty, string.Empty, true);
                pValue = UtilitiesXml.GetAttributeMappedValue(pValue, ns, nodesDef, ImportString.CrossSectionParametersValue, string.Empty, string.Empty, string.Empty, true);
            }
            IDictionary<string, double> parameters = new Dictionary<string, double>();
            foreach (XElement xElemCrossSectionBlock in elemParam.Elements(ns + ImportString.EntryNode))
            {
                // If either child name is empty, no entry is read and the result is an empty
                // dictionary.
                if (pName != string.Empty && pValue != string.Empty)
                {
                    var pNameItem = xElemCrossSectionBlock.Element(ns + pName);
                    // Blocks lacking either the name or the value child are skipped.
                    if (xElemCrossSectionBlock.Element(ns + pValue) != null && pNameItem != null)
                    {
                        string valueAttributeXNode = pNameItem.Attribute(ImportString.ValueAttribute).Value;
                        double cssParamValue = UtilitiesXml.ValueDoubleAttributeXNode(ns, xElemCrossSectionBlock, pValue, ImportString.ValueAttribute);
                        // The key is the name child's Value attribute. Dictionary.Add throws
                        // ArgumentException if two blocks carry the same parameter name.
                        parameters.Add(valueAttributeXNode, cssParamValue);
                    }
                }
            }
            return parameters;
        }
    }
}
