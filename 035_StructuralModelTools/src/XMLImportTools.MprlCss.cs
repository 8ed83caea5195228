/*
 * Reads fibre settings for cross sections from an XML element and builds steel cross sections from
 * profile names or fallback shapes. For fibres, the general parameters give the names of child
 * elements to read from each crossSections entry. Consecutive entries with the same cross-section
 * id are collected into one list, keyed by that id. Material lookups go through a shared
 * id-to-material map; when an id is missing, an error is logged and a replacement material is made
 * by the material factory. Failed profile creation is logged and replaced by a fixed-size
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;

using SyneLin.OpenModel;


namespace StructuralModelTools
{
    /// <summary>
    /// Tools for import data from xml (working for older version of xml as well)
    /// </summary>
    public partial class XMLImportTools
    {
        /// <summary>
        /// get fibre cross sections settings
        /// </summary>
        /// <param name="nodesDef"> nodes definition from geoemtry</param>
        /// <param name="elemParam"> input json element</param>
        /// <returns> css ide - fibre settings (position from center and d, d', d'') </returns>
        private static IDictionary<int, IList<FibreSettings>> GetCssGeneralParametersFibre(XElement nodesDef, XElement elemParam)
        {

            // Every element lookup below uses this namespace, so children in another namespace are
            // not found.
            XNamespace ns = elemParam.GetDefaultNamespace();

            // Each value read here is the name of a child element, looked up later inside every
            // crossSections entry.
            string diElement = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "di");
            string ddiElement = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "ddi");
            string dddiElement = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "dddi");
            string A_IE = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "A_IE"); //emptyrow definition
            string E_IE = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "E_IE"); //emptyrow position
            string h_IE = Methods.GetElementValueIgnoringCase(elemParam.Element(ns + "generalParameters"), "h_IE");

            if (nodesDef != null)
            {
                // When node definitions are given, each name is passed through this helper and its
                // result replaces the name read above.
                diElement = Methods.GetGeneralParamXmlValueDi(diElement, ns, nodesDef, "di", string.Empty, string.Empty, string.Empty, true);
                ddiElement = Methods.GetGeneralParamXmlValueDi(ddiElement, ns, nodesDef, "ddi", string.Empty, string.Empty, string.Empty, true);
                dddiElement = Methods.GetGeneralParamXmlValueDi(dddiElement, ns, nodesDef, "dddi", string.Empty, string.Empty, string.Empty, true);
                A_IE = Methods.GetGeneralParamXmlValueDi(A_IE, ns, nodesDef, "A_IE", string.Empty, string.Empty, string.Empty, true);
                E_IE = Methods.GetGeneralParamXmlValueDi(E_IE, ns, nodesDef, "E_IE", string.Empty, string.Empty, string.Empty, true);
                h_IE = Methods.GetGeneralParamXmlValueDi(h_IE, ns, nodesDef, "h_IE", string.Empty, string.Empty, string.Empty, true);
            }

            // A missing name is only logged and the method goes on; the check at the loop then
            // fails for every entry, so an empty dictionary is returned.
            if (diElement == string.Empty)
            {
                ReportAnalyticalModel.Log_TaskError("20", "di", Methods.GetElementId(elemParam), missingParamMsg);
            }
            if (ddiElement == string.Empty)
            {
                ReportAnalyticalModel.Log_TaskError("20", "ddi", Methods.GetElementId(elemParam), missingParamMsg);
            }
            if (dddiElement == string.Empty)
            {
                ReportAnalyticalModel.Log_TaskError("20", "dddi", Methods.GetElementId(elemParam), missingParamMsg);
            }
            // The empty-row values are read only when all three names are present; otherwise
            // width, height and distance stay NaN for every fibre.
            bool area = !(A_IE == string.Empty || E_IE == string.Empty || h_IE == string.Empty);
            IDictionary<int, IList<FibreSettings>> outputCss_sections = new Dictionary<int, IList<FibreSettings>>();
            // Entries are walked in document order, and grouping depends on that order.
            IEnumerable<XElement> cssElems = elemParam.Elements(ns + "crossSections");
            List<FibreSettings> lst_setting = new List<FibreSettings>();
            int? actualCss = null;
            XElement A_IE_el = null, E_IE_el = null, h_IE_el = null; //emptyrow settings
            // These are declared outside the loop, so the NaN defaults hold when area is false,
            // and they are overwritten for each entry when it is true.
            double emptyWidth = double.NaN, emptyHeigth = double.NaN, emptyDistance = double.NaN;
            foreach (XElement cssElem in cssElems)
            {
                if (diElement != string.Empty && ddiElement != string.Empty && dddiElement != string.Empty)
                {
                    XElement xEldi = cssElem.Element(ns + diElement);
                    XElement xEldiAxis = cssElem.Element(ns + ddiElement);
                    XElement xEldiCh = cssElem.Element(ns + dddiElement);
                    // An entry lacking any of the three children adds no fibre and does not end
                    // the current group.
                    if (xEldi != null && xEldiAxis != null && xEldiCh != null)
                    {
                        if (area) // all optional setting should be defined
                        {
                            A_IE_el = cssElem.Element(ns + A_IE);
                            E_IE_el = cssElem.Element(ns + E_IE);
                            h_IE_el = cssElem.Element(ns + h_IE);
                            // Width comes from h_IE, height from A_IE and distance from E_IE, each
                            // read in mm; a missing child gives NaN for that value only.
                            emptyWidth = h_IE_el != null ? Methods.GetDoubleValueFromElemUnit(ns, cssElem, h_IE, "mm") : double.NaN;
                            emptyHeigth = A_IE_el != null ? Methods.GetDoubleValueFromElemUnit(ns, cssElem, A_IE, "mm") : double.NaN;
                            emptyDistance = E_IE_el != null ? Methods.GetDoubleValueFromElemUnit(ns, cssElem, E_IE, "mm") : double.NaN;
                        }
                        // di becomes the X and ddi the Y of the fibre position.
                        double xEldiValue = Methods.GetDoubleValueFromElemUnit(ns, cssElem, diElement, "mm");
                        double xEldiAxisValue = Methods.GetDoubleValueFromElemUnit(ns, cssElem, ddiElement, "mm");
                        // The dddi value, read as an integer, is the cross-section id that groups
                        // fibres.
                        int i_css = xEldiCh.GetIntValue("mm");
                        // The first valid entry, or one with the same id as the previous entry,
                        // extends the current group. For example, ids 1,1,2,1 give {1: three
                        // fibres, 2: one fibre}.
                        if (!actualCss.HasValue || ((actualCss == i_css)))
                        {
                            actualCss = i_css;
                            lst_setting.Add(
                                new FibreSettings()
                                {
                                    Position = new Point(xEldiValue, xEldiAxisValue),
                                    Height = emptyHeigth,
                                    Distance = emptyDistance,
                                    Width = emptyWidth
                                });
                            continue;
                        }
                        else
                        {
                            // Stores the group that just ended. An id that shows up again after
                            // another id already has a key, so its fibres are appended to that group.
                            if (!outputCss_sections.TryAdd((int)actualCss, lst_setting))
                            {
                                foreach (FibreSettings fs in lst_setting)
                                {
                                    outputCss_sections[(int)actualCss].Add(fs);
                                }
                            }
                            // A new list is needed rather than clearing the old one, because the
                            // dictionary now holds the old list object.
                            lst_setting = new List<FibreSettings>()
                            {
                                new FibreSettings()
                                {
                                    Position = new Point(xEldiValue, xEldiAxisValue),
                                    Height = emptyHeigth,
                                    Distance = emptyDistance,
                                    Width = emptyWidth
                                }
                            };
                            actualCss = i_css;
                        }
                    }
                }
            }
            // The last group is stored only after the loop; without this step its fibres would be
            // lost. A null id means no entry passed the checks.
            if (actualCss != null)
            {
                if (lst_setting.Count > 0)
                {
                    if (!outputCss_sections.TryAdd((int)actualCss, lst_setting))
                    {
                        foreach (FibreSettings fs in lst_setting)
                        {
                            outputCss_sections[(int)actualCss].Add(fs);
                        }
                    }
                }
            }
            return outputCss_sections;
        }


        /// <summary>
        /// Returns false when the id is not in the map, and also when the material does not
        /// implement IMatConcrete.
        /// </summary>
        private static bool IsConcreteMaterialCss(int ideMaterial, IDictionary<int, IMaterial> mapMaterials)
        {
            IMaterial material = null;
            return mapMaterials.TryGetValue(ideMaterial, out material) && material is IMatConcrete;
        }

        /// <summary>
        /// Only a steel material yields a cross section, a 0.1 by 0.1 rectangle; any other material
        /// returns null.
        /// </summary>
        private static ICrossSection CreateDefaultRectCss(string cssType, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
        {
            IMaterial mat = null;
            // An unknown material id is logged and a replacement material is made with the
            // factory's argument 0.
            if (!mapMaterials.TryGetValue(ideMaterial, out mat))
            {
                ReportAnalyticalModel.Log_TaskError(Guid.Parse("d3a58878-d450-4e92-9116-ae996e00b022"), actualCssName);
                mat = matFactory.CreateNewMaterial(0);
            }

            if (mat != null && mat is IMatSteel)
            {

                IMatSteel steel = mat as IMatSteel;

                cssType = cssType.Trim(' ');
                // A message is logged each time this default rectangle is created.
                ReportAnalyticalModel.Log_TaskError(Guid.Parse("64e131cd-6639-4809-bf88-1fa24f9d192d"), actualCssName);

                return cssFactory.CreateNewRectangleCrossSection(0.1, 0.1, steel, ideCss);
            }

            return null;
        }

        private static ICrossSection CreateMprlCss(string cssType, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials, out string cssNamePost)
        {

            IMaterial mat = null;
            if (!mapMaterials.TryGetValue(ideMaterial, out mat))
            {
                ReportAnalyticalModel.Log_TaskError(Guid.Parse("d3a58878-d450-4e92-9116-ae996e00b022"), actualCssName);
                mat = matFactory.CreateNewMaterial(0);
            }


            // steelMat is null when the material is not steel, and it is passed on to the
            // factories as is.
            IMatSteel steelMat = mat as IMatSteel;

            cssType = cssType.Trim(' ');

            // Set before any branch so that every return path, including the fallback, has
            // assigned the out value.
            cssNamePost = string.Empty;
            // Only a string exactly equal to "TYPE" is cut, starting at index 1 and taking at most
            // five characters: "TYPE" becomes "YPE".
            if (string.Compare(cssType, "TYPE") == 0)
            {
                cssType = cssType.Substring(1, Math.Min(5, cssType.Length - 1));
            }
            ICrossSection result = null;
            // HEA is tested before HEB, and the checks are case-sensitive. Any other name goes to
            // the generic factory with an empty Guid and the "mprl locked" tag.
            if (cssType.Contains("HEA"))
            {
                result = SteelManager.CreateUcCss(cssType, cssFactory, steelMat, ideCss);
            }
            else if (cssType.Contains("HEB"))
            {
                result = SteelManager.CreateUcCss_full(cssType, cssFactory, steelMat, ideCss);
            }
            else
            {
                result = cssFactory.CreateNewMprlCrossSection(cssType, steelMat, System.Guid.Empty, ideCss, new[] { "mprl locked" });
            }
            // When no profile could be built, an error is logged and a fixed-size steel rectangle
            // is returned, leaving cssNamePost empty.
            if (result == null)
            {
                ReportAnalyticalModel.Log_TaskError(Guid.Parse("60fd1ea7-2102-45d1-87f8-cc4053582417"), actualCssName);
                return cssFactory.CreateNewRectangleCrossSection(0.12, 0.22, 0.01, 0.01, 0.02, 0.0, 0.0001, steelMat, ideCss);
            }
            // The suffix is set only on success; for example, cssType "HEB200" gives " (HEB200)".
            cssNamePost = string.Concat(" (", cssType, ")");
            return result;
        }
    }
}
