/*
 * Builds tendons for a design member from an XML template, and writes span lengths as text.
 * ImportTendonFromTemplate parses the template's span list and converts the values with
 * GLConverter. It then measures the member's own spans for the chosen construction stage and hands
 * both lists to a SpansMapper, which the span and polygon tendon importers use. The pretensioned
 * group importers read each group's data, geometry, cross-section position and drape elements,
 * then create a group tendon and fill it in that order. FindTheBottomEdge picks the bottom or top
 * segment of a cross-section component's outline. CreateSpanInfo writes a Spans block in the same
 * space-separated form that ImportTendonFromTemplate reads.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.UI.Common;
using SyneLin.StructModel.Libraries.ConstructionStage;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Contain common operation with tendon, but which isn't base on the tendon only (ie. no prestress properties there).
    /// </summary>
    internal partial class TendonOperation
    {
        /// <summary>
        /// Reads each PretensionedTendonGroup child of the first PretensionedTendonGroups element.
        /// A group needs both a data and a geometry element; the cross-section position and drape
        /// elements are optional and are passed as null when absent. Groups are appended to
        /// newTendons in document order.
        /// </summary>
        private static void ImportPreTendonGroupsOnEdge(TendonDesignerProject project, IDesignMember designMember, DesignMemberStageContext stageContext, XElement root, IList<ITendon> newTendons)
        {
            if (root is null || !root.Elements("PretensionedTendonGroups").Any())
            {
                return;
            }
            XElement pTG = root.Elements("PretensionedTendonGroups").FirstOrDefault();

            if (pTG is null || !pTG.Elements("PretensionedTendonGroup").Any())
            {
                return;
            }

            // One factory serves all groups read in this call.
            ITendonGeometryItemFactory factory = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();

            foreach (XElement pretensTendonGroups in pTG.Elements("PretensionedTendonGroup"))
            {
                XElement data = pretensTendonGroups.Elements("PretensionedTendonGroupData").FirstOrDefault();
                if (data != null)
                {
                    var splittedData = StringHelper.ParseLine(ParseXmlLines(data, "PretensionedTendonGroupData"));
                    XElement geometry = pretensTendonGroups.Elements("PretensionedTendonGroupGeometry").FirstOrDefault();
                    if (geometry != null)
                    {
                        XElement cssPosition = pretensTendonGroups.Elements("PretensionedTendonCssPosition").FirstOrDefault();
                        string[] triangleCssPosition = null;
                        if (cssPosition != null)
                        {
                            triangleCssPosition = StringHelper.ParseLine(ParseXmlLines(cssPosition, "PretensionedTendonCssPosition"));
                        }

                        XElement drapesPoints = pretensTendonGroups.Elements("PretensionedTendonDrapes").FirstOrDefault();
                        string[] drapes = null;
                        if (drapesPoints != null)
                        {
                            drapes = StringHelper.ParseLine(ParseXmlLines(drapesPoints, "PretensionedTendonDrapes"));
                        }

                        var splittedGeometry = StringHelper.ParseLine(ParseXmlLines(geometry, "PretensionedTendonGroupGeometry"));
                        // The geometry must parse to exactly one entry; any other count skips the
                        // group without adding a tendon.
                        if (splittedGeometry != null && splittedGeometry.Count() == 1)
                        {
                            // The creation type selects a group laid on an edge; the in-line
                            // importer differs only in this value, its element names and its
                            // geometry setter.
                            ITendon tendonGroup = CreateTendon(null, project, designMember, 0, true, stageContext, TendonCreationType.PretensionedGroupOnEdge, null);
                            if (tendonGroup != null && tendonGroup is IPretensionedTendonGroup)
                            {
                                // Order is data, then geometry, then cross-section position and
                                // drapes, both applied to the tendon's source geometry cast to
                                // ITendonSourceGeometryPretensionedGroupBase.
                                SetTendonData(tendonGroup as IPretensionedTendonGroup, splittedData);
                                SetTendonGeometryOnEdge(factory, tendonGroup as IPretensionedTendonGroup, splittedGeometry);
                                SetPreTendonCssPosition(tendonGroup.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase, triangleCssPosition);
                                SetPreTendonDrapes(tendonGroup.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase, factory, drapes);
                            }

                            // Added after the type check, whatever its outcome.
                            newTendons.Add(tendonGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ImportPreTendonGroupsOnEdge, but for PretensionedTendonGroupInLine
        /// elements, using a PretensionedTendonGroupGeometryInLine geometry element and
        /// SetTendonGeometryInLine.
        /// </summary>
        private static void ImportPreTendonGroupsInLine(TendonDesignerProject project, IDesignMember designMember, DesignMemberStageContext stageContext, XElement root, IList<ITendon> newTendons)
        {
            if (root is null || !root.Elements("PretensionedTendonGroups").Any())
            {
                return;
            }
            XElement pTG = root.Elements("PretensionedTendonGroups").FirstOrDefault();

            if (pTG is null || !pTG.Elements("PretensionedTendonGroupInLine").Any())
            {
                return;
            }

            ITendonGeometryItemFactory factory = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();

            foreach (XElement pretensTendonGroupsInLine in pTG.Elements("PretensionedTendonGroupInLine"))
            {
                XElement data = pretensTendonGroupsInLine.Elements("PretensionedTendonGroupData").FirstOrDefault();
                if (data != null)
                {
                    var splittedData = StringHelper.ParseLine(ParseXmlLines(data, "PretensionedTendonGroupData"));
                    XElement geometryInLine = pretensTendonGroupsInLine.Elements("PretensionedTendonGroupGeometryInLine").FirstOrDefault();
                    if (geometryInLine != null)
                    {
                        XElement cssPosition = pretensTendonGroupsInLine.Elements("PretensionedTendonCssPosition").FirstOrDefault();
                        string[] triangleCssPosition = null;
                        if (cssPosition != null)
                        {
                            triangleCssPosition = StringHelper.ParseLine(ParseXmlLines(cssPosition, "PretensionedTendonCssPosition"));
                        }

                        XElement drapesPoints = pretensTendonGroupsInLine.Elements("PretensionedTendonDrapes").FirstOrDefault();
                        string[] drapes = null;
                        if (drapesPoints != null)
                        {
                            drapes = StringHelper.ParseLine(ParseXmlLines(drapesPoints, "PretensionedTendonDrapes"));
                        }

                        var splittedGeometry = StringHelper.ParseLine(ParseXmlLines(geometryInLine, "PretensionedTendonGroupGeometryInLine"));
                        // As for edge groups, exactly one geometry entry is required.
                        if (splittedGeometry != null && splittedGeometry.Count() == 1)
                        {
                            ITendon tendonGroup = CreateTendon(null, project, designMember, 0, true, stageContext, TendonCreationType.PretensionedGroupInLine, null);
                            if (tendonGroup != null && tendonGroup is IPretensionedTendonGroup)
                            {
                                SetTendonData(tendonGroup as IPretensionedTendonGroup, splittedData);
                                SetTendonGeometryInLine(factory, tendonGroup as IPretensionedTendonGroup, splittedGeometry);
                                SetPreTendonCssPosition(tendonGroup.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase, triangleCssPosition);
                                SetPreTendonDrapes(tendonGroup.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase, factory, drapes);
                            }

                            newTendons.Add(tendonGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find the bottom edge segment of a polyline ... if reverse is true then it's top edge
        /// </summary>
        internal static int FindTheBottomEdge(ICrossSection css, int inxComponent, bool reverse, out IPolyLine2D shape)
        {
            // Returns the index of the outline segment forming the bottom, or the top when reverse
            // is set. It finds the lowest vertex, then picks whichever of the two segments meeting
            // there has the lower other end. Example: an outline starting at (0,10) with segment
            // ends (0,0), (5,0), (5,10), (0,10). The lowest vertex is (0,0) at the end of segment
            // 0, its neighbours are (0,10) and (5,0), so segment 1, from (0,0) to (5,0), is
            // returned.
            shape = null;
            // Without components, 0 is returned and shape stays null.
            if (css == null || css.Components == null || !css.Components.Items.Any())
            {
                return 0;
            }
            // v tomto pripade by nemelo nastat (zadani tendonu vzdy priradi k cross section), ale pokud by se to nekde pouzivalo, tak bude fungovat i toto
            var mainComponent = css.Components.Items.ElementAt(inxComponent);
            // ElementAt throws when inxComponent is past the last component.
            if (mainComponent == null)
            {
                return 0;
            }
            shape = mainComponent.Geometry.Outline;
            var bottomPoint = shape.StartPoint;

            int edge = -1;
            foreach (var segment in shape.Segments)
            {
                // The strict comparison keeps the first of several vertices at the same lowest
                // height.
                if ((reverse && (segment.EndPoint.Y).IsGreater(bottomPoint.Y, 1e-10)) || (!reverse && (segment.EndPoint.Y).IsLesser(bottomPoint.Y, 1e-10)))
                {
                    bottomPoint = segment.EndPoint;
                    edge = shape.Segments.IndexOf(segment);
                }
            }

            // The start point itself is lowest; its neighbours are the first segment's end and the
            // last vertex before returning to it.
            if (bottomPoint == shape.StartPoint)
            {
                var startPoint = shape.Segments[0].EndPoint;

                int numSegments = shape.Segments.Count;
                int edgeInx = numSegments - 1;
                var endPoint = shape.Segments[edgeInx].EndPoint;

                // For a closed outline the last segment ends back at the start, so the vertex
                // before the start is the end of the segment before it.
                if (endPoint.X.IsEqual(bottomPoint.X, 1e-10) && endPoint.Y.IsEqual(bottomPoint.Y, 1e-10))
                {
                    edgeInx--;
                    endPoint = shape.Segments[edgeInx].EndPoint;
                }

                if ((reverse && (startPoint.Y).IsGreater(endPoint.Y, 1e-10)) || (!reverse && (startPoint.Y).IsLesser(endPoint.Y, 1e-10)))
                {
                    // Segment 0 runs from the start to the next vertex; it is chosen when that
                    // vertex is lower than the previous one.
                    return 0;
                }
                // Otherwise the segment arriving at the start is chosen: for a closed outline
                // edgeInx+1 is the last segment, and for an open one Math.Min caps the index at
                // the last segment.
                return Math.Min(edgeInx + 1, numSegments - 1);
            }
            else
            {
                var prevPoint = shape.StartPoint;

                int out_1 = edge;
                if (edge != 0)
                {
                    // The lowest vertex ends segment edge, which starts at the previous segment's
                    // end, or at the outline start when edge is 0.
                    prevPoint = shape.Segments[edge - 1].EndPoint;
                }

                Point nextPoint;
                int out_2;
                int c = shape.Segments.Count;
                if (edge < c - 1)
                {
                    out_2 = edge + 1;
                    nextPoint = shape.Segments[edge + 1].EndPoint;
                }
                else
                {
                    // The lowest vertex ends the last segment, so the following segment wraps to
                    // index 0.
                    out_2 = 0;
                    nextPoint = shape.Segments[0].EndPoint;
                }

                // Returns edge when the start of the arriving segment is lower than the end of the
                // leaving one; otherwise returns the leaving segment.
                if ((reverse && (prevPoint.Y).IsGreater(nextPoint.Y, 1e-10)) || (!reverse && (prevPoint.Y).IsLesser(nextPoint.Y, 1e-10)))
                {
                    return out_1;
                }
                return out_2;
            }
        }

        /// <summary>
        /// Formats span lengths as a Spans block: a single line with a space after each value,
        /// between an opening and a closing tag line. With no spans, only the two tag lines remain.
        /// </summary>
        internal static string CreateSpanInfo(IList<double> spans)
        {            
            int numOfDecimLeng = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GPosition).Decimals;
            int numOfDecimForce = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals;
            // The shared unit settings are raised to at least 5 and 2 decimals for this call and
            // restored below, so formatting elsewhere sees the earlier settings again.
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.GPosition).Decimals = Math.Max(5, numOfDecimLeng);
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals = Math.Max(2, numOfDecimForce);
            GLConverter gLConverter = new GLConverter();
            string convyValue = string.Empty;
            convyValue = "<Spans>" + Environment.NewLine;
            foreach (var spanLength in spans)
            {
                // Values are converted with the invariant culture, matching the invariant parsing
                // in ImportTendonFromTemplate.
                convyValue += (string)gLConverter.Convert(spanLength, typeof(double), null, CultureInfo.InvariantCulture) + ' ';
            }
            if (spans.Any())
            {
                convyValue += Environment.NewLine;
            }

            convyValue += "</Spans>" + Environment.NewLine;

            // Restored in the reverse order of saving.
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals = numOfDecimForce;
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.GPosition).Decimals = numOfDecimLeng;
            return convyValue;
        }



        /// <summary>
        /// Returns an empty list when the template has no usable Spans element or any span value
        /// fails to parse. Returns null when spans were read but no tendon was created, so callers
        /// must handle both.
        /// </summary>
        internal static IList<ITendon> ImportTendonFromTemplate(TendonDesignerProject project, IDesignMember designMember, DesignMemberStageContext stageContext, XElement root)
        {
            IList<ITendon> newTendons = new List<ITendon>();

            // Read before the root checks; its member type later decides whether any tendons are
            // imported.
            var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true);



            if (root == null)
            {
                return newTendons;
            }

            if (!root.Elements("Spans").Any())
            {
                return newTendons;
            }

            XElement xElementSpans = root.Elements("Spans").FirstOrDefault();

            if (xElementSpans == null)
            {
                return newTendons;
            }

            string groupTextElement = ParseXmlLines(xElementSpans, "Spans");

            // split string with ';' 

            char[] splitter = { ' ', ';', '\r', '\t', '\n' };
            // Spaces, semicolons, tabs and line breaks all separate values, and empty pieces are
            // dropped, so "12.5; 20" gives two values.
            string[] values = groupTextElement.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            if (values.Length < 1)
            {
                return newTendons;
            }
            var spansListParsed = new List<double>();


            GLConverter glConverter = new GLConverter();

            NumberStyles style = NumberStyles.Any;
            foreach (var strNum in values)
            {
                // Commas become dots before invariant parsing, so "12,5" reads as 12.5; one
                // unreadable value aborts the whole import with an empty list.
                if (!double.TryParse(strNum.Replace(',', '.'), style, CultureInfo.InvariantCulture, out double valFromUI))
                {
                    return newTendons;
                }

                // ConvertBack is the reverse direction of the Convert call that CreateSpanInfo
                // uses when writing spans.
                spansListParsed.Add((double)glConverter.ConvertBack(valFromUI, typeof(double), null, CultureInfo.InvariantCulture));
            }


            IEnumerable<IModelItem> sourceMembers = designMember.Members;

            // A stage context replaces the design member's own members as the source of spans.
            if (stageContext is object)
            {
                sourceMembers = stageContext.Members;
            }
            var spans = new List<double>();

            IConstructionStage lastStage = null;
            // Stage used for span decomposition: the context's stage, otherwise the last stage by
            // time on a staged structure, otherwise none.
            if (stageContext != null)
            {
                lastStage = stageContext.Stage;
            }
            else if (project.StructuralModel.IsStructureStaged(out _))
            {

                IEnumerable<IConstructionStage> stages = project.StructuralModel.GetConstructionStageOrderedByTime();
                if (stages is object)
                {
                    lastStage = stages.LastOrDefault();
                }
            }

            // Model spans come from the members decomposed in the XY projection; the list handed
            // to CorrectSpans is the one measured below.
            IList<BeamSpan> excludeSpansMapping = BeamDecomposer.GetSpans(sourceMembers.OfType<IMember1D>().ToList(), Projection2D.XY, project.StructuralModel, lastStage, false, false, false);
            CorrectSpans(excludeSpansMapping);

            foreach (BeamSpan bs in excludeSpansMapping)
            {
                spans.Add(bs.GetLength());
            }
            // Pairs the member's measured span lengths with the template's parsed lengths; both
            // importers below share this mapping.
            var spansMapper = new SpansMapper(spans, spansListParsed);

            if (prestressedAttribute.MemberType is not PretensionedMemberType.NotSupported)
            {
                // Both importers read the first Tendons element, which is null when the template
                // has none.
                ImportTendonSpan(project, designMember, stageContext, root.Elements("Tendons").FirstOrDefault(), newTendons, spansMapper);
                ImportTendonPolygon(project, designMember, stageContext, root.Elements("Tendons").FirstOrDefault(), newTendons, spansMapper);
            }

            if (!newTendons.Any())
            {
                // Unlike the early exits, which return an empty list, an import that yields no
                // tendon returns null.
                return null;
            }
            return newTendons;
        }
    }
}
