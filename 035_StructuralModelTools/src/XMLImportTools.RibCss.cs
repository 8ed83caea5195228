/*
 * Builds a rib cross-section from a single rectangular source section, and reads a country code
 * and national annex from imported XML. CreateRibCss gets its dimensions from GetRibParameters and
 * reuses a matching entry in ribCssList when one exists. Otherwise it builds a shape chosen by the
 * alignment and shape codes through CreationHelper, and registers the result in both ribCssList
 * and mapCrossSections. GetCountryCode searches a file-info element, resolved against a definition
 * file, and falls back to a design-options element when that search gives no country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
    using GALVENO;
    using CI.Geometry2D;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.Services.Setup;
    using Singletons;

    public partial class XMLImportTools
    {
        /// <summary>
        /// The caller owns ribCssList and mapCrossSections, and this method adds to both.
        /// updateName becomes true only when a new section is created; a reused section or a failed
        /// build leaves it false.
        /// </summary>
        public static ICrossSection CreateRibCss(ICrossSection cssOrig, ICssFactory cssFactory, IList<ICrossSection> ribCssList, IDictionary<int, ICrossSection> mapCrossSections, int newCssId, int alligmentRib, int shapeRib, int effWidthType, double effWidth, double effWidthRight, double slabThickness, out bool updateName)
        {
            updateName = false;

            // Short-circuit order matters: the null test comes before any member access. A section
            // with zero or several points, or with a non-rectangular polygon, yields null.
            if (cssOrig is null || cssOrig.MaterialComposite.CssPoints.Count != 1 || !(cssOrig.MaterialComposite.CssPoints[0].Polygon2D is Rectangle2D))
            {
                return null;
            }

            double b = 0;
            double h = 0;
            double topFlangeWidth = 0;
            double topFlangeWidthRight = 0;
            // Every builder below takes slabThickness + h as the total height, so h is stacked
            // under the slab thickness.
            bool ok = GetRibParameters(cssOrig, shapeRib, effWidthType, effWidth, effWidthRight, slabThickness, out b, out h, out topFlangeWidth, out topFlangeWidthRight);

            // Reuse is decided by name prefix "R" + source name + "-" + shape + "-" + alignment +
            // "(" + flange width. For example, source "S1", shape 0, alignment 2 and width 1.5
            // give "RS1-0-2(1.5". The double is formatted with the current culture.
            var cssExisting = ribCssList.Where(c => c.Name.StartsWith("R" + cssOrig.Name + "-" + shapeRib + "-" + alligmentRib + "(" + topFlangeWidth)).FirstOrDefault();
            if (cssExisting != null)
            {
                return cssExisting;
            }

            // The single point's material is carried over unchanged to the new section.
            var mat = cssOrig.MaterialComposite.CssPoints[0].Material;
            // Only alignments 0 and 2 with shapes 0 to 2 have dedicated trapezoid builders. Any
            // other code pair, or a builder that returns null, falls through to the general
            // polygon path.
            if (alligmentRib == 0)
            {
                if (shapeRib == 0)
                {
                    // Argument order for shape 0 is flange width, total height, web width b, then
                    // slab thickness.
                    var newCss = CreationHelper.CreateTrapezoidLeft(cssFactory, topFlangeWidth, slabThickness + h, b, slabThickness, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
                else if (shapeRib == 1)
                {
                    // Shape 1 takes a different order: total height, b, h, then flange width.
                    var newCss = CreationHelper.CreateTrapezoidLeftInverse(cssFactory, slabThickness + h, b, h, topFlangeWidth, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
                else if (shapeRib == 2)
                {
                    var newCss = CreationHelper.CreateTrapezoidThroughTwoLeft(cssFactory, slabThickness + h, b, h, topFlangeWidth, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
            }
            else if (alligmentRib == 2)
            {
                if (shapeRib == 0)
                {
                    // Mirrors the shape 0 call of alignment 0 with the right-hand builder and the
                    // same argument order.
                    var newCss = CreationHelper.CreateTrapezoidRight(cssFactory, topFlangeWidth, slabThickness + h, b, slabThickness, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
                else if (shapeRib == 1)
                {
                    // For alignment 2, shapes 1 and 2 reuse the Left builders but swap b and
                    // topFlangeWidth and pass slabThickness where alignment 0 passes h.
                    var newCss = CreationHelper.CreateTrapezoidLeftInverse(cssFactory, slabThickness + h, topFlangeWidth, slabThickness, b, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
                else if (shapeRib == 2)
                {
                    var newCss = CreationHelper.CreateTrapezoidThroughTwoLeft(cssFactory, slabThickness + h, topFlangeWidth, slabThickness, b, mat, newCssId);

                    if (newCss != null)
                    {
                        ribCssList.Add(newCss);
                        updateName = true;
                        CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                        return newCss;
                    }
                }
            }

            // This is the only path that uses topFlangeWidthRight; the dedicated builders ignore
            // it.
            var ribPoints = CreationHelper.CreateRibPoints(b, h, alligmentRib, shapeRib, topFlangeWidth, topFlangeWidthRight, slabThickness);
            if (ribPoints != null)
            {
                // The point list is converted to a polyline and built as a general section, with
                // zeros for the three numeric arguments.
                var newCss = CreationHelper.CreateGeneralCrossSection(cssFactory, mat, ribPoints.ToPolyLine2D(), 0, 0, 0, newCssId);
                if (newCss != null)
                {
                    ribCssList.Add(newCss);
                    updateName = true;
                    CreationHelper.SafeCsClassAdd(mapCrossSections, newCss.Id, newCss);

                    return newCss;
                }
            }
            // Reached when no dedicated builder applied or succeeded and the general path also
            // produced nothing.
            return null;
        }

        /// <summary>
        /// Always returns true. The casts rely on the caller's rectangle check: with another
        /// polygon type, `as` gives null and reading Width throws. The main flange width depends on
        /// shapeRib, while the right width uses the overload without it.
        /// </summary>
        public static bool GetRibParameters(ICrossSection cssOrig, int shapeRib, int effWidthType, double effWidth, double effWidthRight, double slabThickness, out double b, out double h, out double topFlangeWidth, out double topFlangeWidthRight)
        {
            b = (cssOrig.MaterialComposite.CssPoints[0].Polygon2D as Rectangle2D).Width;
            h = (cssOrig.MaterialComposite.CssPoints[0].Polygon2D as Rectangle2D).Height;
            topFlangeWidth = CreationHelper.GetEffectiveWidth(shapeRib, effWidthType, effWidth, slabThickness);
            topFlangeWidthRight = CreationHelper.GetEffectiveWidth(effWidthType, effWidthRight, slabThickness);

            return true;
        }

        /// <summary>
        /// annex starts as NoNA and ends with a value only when the file-info search settles on CZ.
        /// If fileInfo is absent, control goes straight to the design-options fallback.
        /// </summary>
        public static CountryCode GetCountryCode(XNamespace ns, XElement root, XElement defFile, out NationalAnnexCode annex)
        {
            var fileInfo = ns.NthSubElement(root, ParameterIdFactory.ReadEncodedString(25047));
            CountryCode result = CountryCode.Unknown;
            annex = NationalAnnexCode.NoNA;
            if (fileInfo != null)
            {
                var typeRef = fileInfo.Element(ns + ParameterIdFactory.ReadEncodedString(983)).Value.Replace(ParameterIdFactory.ReadEncodedString(1014), String.Empty);
                var subDefType = ns.NthSubElement(defFile, ParameterIdFactory.ReadEncodedString(25047), typeRef);

                var eColorCustom = ns.NthSubElement(fileInfo, ParameterIdFactory.ReadEncodedString(25124), subDefType, ParameterIdFactory.ReadEncodedString(25151), ParameterIdFactory.ReadEncodedString(1008), false, "", "");
                var aColorCustom = ns.NthSubElement(fileInfo, ParameterIdFactory.ReadEncodedString(25228), subDefType, ParameterIdFactory.ReadEncodedString(25257), ParameterIdFactory.ReadEncodedString(1008), false, "", "");

                // result is overwritten for every element, so the last element decides the
                // country. An annex set by an earlier element is cleared when a later one yields
                // another country.
                foreach (var element in fileInfo.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)))
                {
                    // When the country child name resolved to empty, result keeps the value from
                    // the previous element.
                    if (!string.Equals(eColorCustom, string.Empty))
                    {
                        var ansMap = element.Element(ns + eColorCustom).Value.Replace(ParameterIdFactory.ReadEncodedString(1011), string.Empty);
                        // Three values map to CZ and one maps to PL. Any other value resets the
                        // result to Unknown.
                        if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25334)) || string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25339)) || string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25344)))
                        {
                            result = CountryCode.CZ;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25359)))
                        {
                            result = CountryCode.PL;
                        }
                        else
                        {
                            result = CountryCode.Unknown;
                        }
                    }

                    if (result != CountryCode.CZ)
                    {
                        annex = NationalAnnexCode.NoNA;
                    }

                    if (!string.Equals(aColorCustom, string.Empty) && result == CountryCode.CZ)
                    {
                        // The annex lookup is an exact string match. An unmatched value leaves the
                        // annex set by an earlier CZ element unchanged. A missing child element
                        // makes `.Value` throw.
                        var ansMap = element.Element(ns + aColorCustom).Value.Replace(ParameterIdFactory.ReadEncodedString(1011), string.Empty);
                        if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25372)))
                        {
                            annex = NationalAnnexCode.cz;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25385)))
                        {
                            annex = NationalAnnexCode.cz_si_PT2;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25396)))
                        {
                            annex = NationalAnnexCode.cz_pr;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25409)))
                        {
                            annex = NationalAnnexCode.cz_ia_PT1;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25420)))
                        {
                            annex = NationalAnnexCode.cz_si;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25433)))
                        {
                            annex = NationalAnnexCode.cz_pr_PT2;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25448)))
                        {
                            annex = NationalAnnexCode.cz_pr_PT1;
                        }
                        else if (string.Equals(ansMap, ParameterIdFactory.ReadEncodedString(25461)))
                        {
                            annex = NationalAnnexCode.cz_ia;
                        }
                    }
                }
            }

            // A country found in file info wins over the design options, and its annex is returned
            // with it. Reaching the fallback means annex is NoNA, because the loop clears it
            // whenever the result is not CZ.
            if (result != CountryCode.Unknown)
            {
                return result;
            }

            var designOpt = ParameterIdFactory.ReadEncodedString(1246);
            var designOptElement = ns.NthSubElement(root, designOpt);
            if (designOptElement != null)
            {
                // The design-options type text, with the same marker removed, is compared against
                // two values. This path never sets an annex.
                var eColorCustom = designOptElement.Element(ns + ParameterIdFactory.ReadEncodedString(983)).Value.Replace(ParameterIdFactory.ReadEncodedString(1014), string.Empty);

                if (string.Equals(eColorCustom, ParameterIdFactory.ReadEncodedString(25474)))
                {
                    return CountryCode.CZ;
                }
                else if (string.Equals(eColorCustom, ParameterIdFactory.ReadEncodedString(25501)))
                {
                    return CountryCode.PL;
                }
            }

            // Unknown is returned when neither source yields a match, including when the
            // design-options element is absent.
            return CountryCode.Unknown;
        }
    }
}
