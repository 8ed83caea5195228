/*
 * Converts open-model objects into structural-model objects: an arc segment is filled in place,
 * cross-section components and parameters are dispatched to their own converters, and a
 * cold-formed section is built new from its contour, thicknesses and material. The component
 * converter copies the id and name, converts each component into a slice, and renumbers duplicate
 * ids so that every slice id is unique. A section with more than one slice and an unknown type is
 * then given a type chosen from the first slice's material, plus a components attribute built from
 * all slices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using Singletons;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        #region 2D Objects converters

        /// <summary>
        /// Fills an already-created circular arc from an open-model arc and returns true in every
        /// case, so a type mismatch on either object is skipped without error.
        /// </summary>
        private bool ConvertArcSegment2D(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            CI.Geometry2D.CircularArcSegment2D circularArc = smObj as CI.Geometry2D.CircularArcSegment2D;
            if (circularArc != null)
            {
                SyneLin.OpenModel.Geometry2D.ArcSegment2D arcSegment = openObj as SyneLin.OpenModel.Geometry2D.ArcSegment2D;
                if (arcSegment != null)
                {
                    // The converted result is cast directly to Point, so a result of any other
                    // type throws an InvalidCastException here.
                    var in1 = (Point)ConvertObject(creator, arcSegment.GetPoint(), openModel, false, refMap, messages);

                    circularArc.SetValue(in1);

                    in1 = (Point)ConvertObject(creator, arcSegment.GetEndPoint(), openModel, false, refMap, messages);
                    // The end point is passed on as a 2D point via ToIdaPoint2D, while the start
                    // point is passed to SetValue as the Point itself.
                    circularArc.SetEndPoint(in1.ToIdaPoint2D());
                }
            }

            return true;
        }

        #endregion

        #region Cross-section converters

        /// <summary>
        /// Returns false only when openObj is neither a component nor a parameter; otherwise the
        /// chosen converter's result is returned unchanged.
        /// </summary>
        private bool ConvertCrossSection(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is CrossSectionComponent)
            {
                return ConvertCrossSectionComponent(creator, openObj, smObj, openModel, refMap, messages);
            }
            else if (openObj is CrossSectionParameter)
            {
                return ConvertCrossSectionParameter(creator, openObj, smObj, openModel, refMap, messages);
            }

            return false;
        }

        /// <summary>
        /// Returns null when the object is not cold-formed or has no contour lines, so callers must
        /// handle a null section.
        /// </summary>
        private object ConvertCrossSectionGeneralColdFormed(StructuralModelCreator creator, object openObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            GALVENO.StructModel.Libraries.CrossSection.CssFactory factory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null);
            var openCSst = openObj as CrossSectionGeneralColdFormed;
            if (openCSst == null)
                return null;

            var openContour = openCSst.GetCcontourLines();
            if (openContour == null)
                return null;

            // If the converted material is not an IMaterial, the as-cast gives null and that null
            // is passed to CreateCss.
            var material = ConvertObject(creator, openCSst, ParameterIdFactory.FromId(18651), openCSst.MaterialLink, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;

            var smContour = new CI.Geometry2D.PolyLine2D();
            // Fills smContour in place; that polyline then gives the shape handed to the factory.
            var converted = this.ConvertIPolyLine2D(creator, openContour, smContour, openModel, refMap, messages);
            var t1 = openCSst.Thickness;
            var t2 = openCSst.RoundedThickness;
            var css = factory.CreateCss(smContour, t1, t2, material, -1);
            // The type is set to Cold_formed after creation, whatever type the factory assigned.
            css.SetType(GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Cold_formed);

            css.SetName(openCSst.Name);

            return css;
        }

        /// <summary>
        /// Returns true without changes when smObj is not a cross-section, and also when the
        /// component has no sub-components after the id and name are copied.
        /// </summary>
        private bool ConvertCrossSectionComponent(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            GALVENO.StructModel.Libraries.CrossSection.CrossSection smCs = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            if ((smCs == null) || !(openObj is CrossSectionComponent))
            {
                return true;
            }

            CrossSectionComponent component = (CrossSectionComponent)openObj;
            smCs.SetId(component.Id);
            smCs.SetName(component.Name);

            if (component.CssComponents.Count == 0)
            {
                return true;
            }

            // maxId seeds the replacement ids for duplicates in the loop below.
            int maxId = component.CssComponents.Max(it => it.Id);
            // The check runs before any slice is added, so an id of 0 aborts the conversion with a
            // localized message and leaves the slice list untouched.
            if (component.CssComponents.Any(x => x.Id == 0))
            {
                throw new InvalidModelGeometryException(ParameterIdFactory.FromId(46426));
            }

            HashSet<int> exclusion = new HashSet<int>();

            foreach (SyneLin.OpenModel.CrossSection.CssComponent css in component.CssComponents)
            {
                GALVENO.StructModel.Libraries.CrossSection.CssComponent convertedComp = ConvertObject(
                    creator,
                    css,
                    openModel,
                    false,
                    refMap,
                    messages) as GALVENO.StructModel.Libraries.CrossSection.CssComponent;

                // A phase of 0 is raised to 1, so every added slice has a non-zero phase.
                if (convertedComp.GetPhase() == 0)
                {
                    convertedComp.SetPhase(1);
                }

                // Example: ids 1, 2, 2 give maxId 2, and the second 2 becomes 3. Because maxId
                // starts at the largest original id, every replacement exceeds all original ids
                // and cannot collide with a later component.
                int id = css.Id;
                if (exclusion.Contains(id))
                {
                    maxId++;
                    id = maxId;
                }

                // The id is always new at this point, so it is recorded for the following
                // components.
                bool exist = exclusion.Add(id);

                convertedComp.SetId(id);

                // Slices are appended in input order to the section's existing slice list.
                smCs.GetSlices().Add(convertedComp);
            }

            // Only sections with several slices and an Unknown type receive a type and the
            // components attribute; others keep their slices as converted.
            if (smCs.GetSlices().Count > 1)
            {
                if (smCs.GetCrossSectionType() == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Unknown)
                {
                    // RC_circular_part_section is the default; it is replaced by RC_section only when
                    // the first slice's material is concrete, so the remaining slices' materials are
                    // not considered.
                    smCs.SetCrossSectionType(GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RC_circular_part_section);
                    var mat = smCs.GetSlices()[0].GetMaterial();
                    if (mat is GALVENO.StructModel.Libraries.Material.IMatConcrete) //RC section
                    {
                        smCs.SetCrossSectionType(GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RC_section);
                    }

                    GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, null);

                    // An attribute that is already present is left as it is; a new one is built
                    // only once.
                    if (!smCs.HasAttribute<SyneLin.WsLibCssService.Gcss.GcssComponentsAttribute>())
                    {
                        var lstCssModelAttributes = new SyneLin.WsLibCssService.Gcss.GcssComponentsAttribute();

                        foreach (var css in smCs.GetSlices())
                        {
                            SyneLin.WsLibCssService.Gcss.CssComponentDataItem cssModelAttribute = new SyneLin.WsLibCssService.Gcss.CssComponentDataItem();
                            cssModelAttribute.X = ((GALVENO.StructModel.Libraries.CrossSection.CssComponent)css).GetPoint().ToIdaPoint2D().X;
                            cssModelAttribute.Ycoord = ((GALVENO.StructModel.Libraries.CrossSection.CssComponent)css).GetPoint().ToIdaPoint2D().Y;
                            var pointRegion = ((GALVENO.StructModel.Libraries.CrossSection.CssComponent)css).GetRegion() as CI.Geometry2D.IRegion2D;

                            // The region is given the negated slice point as its offset; for
                            // example, a point (0.1, 0.2) passes -0.1 and -0.2.
                            cssModelAttribute.Region = cssFactory.SetGcssSegments(css.GetMaterial(), pointRegion, -cssModelAttribute.X, -cssModelAttribute.Ycoord, 0d);
                            // The region and the data item share one name, formatted from the
                            // localized pattern with the slice id.
                            cssModelAttribute.Region.SetName(string.Format(ParameterIdFactory.FromId(24938), css.GetId()));
                            cssModelAttribute.Name = string.Format(ParameterIdFactory.FromId(24938), css.GetId());
                            cssModelAttribute.Id = css.GetId();
                            cssModelAttribute.Phase = css.GetPhase();
                            // Neighbours are derived from the id and the slice count. With three
                            // slices numbered 1 to 3, slice 3 gets NextId 0 and slice 1 gets
                            // PreviousId 0.
                            cssModelAttribute.NextId = css.GetId() == smCs.GetSlices().Count ? 0 : css.GetId() + 1;
                            cssModelAttribute.PreviousId = css.GetId() - 1;

                            // Items are keyed by slice id, which the renumbering loop made unique.
                            lstCssModelAttributes.Add(css.GetId(), cssModelAttribute);
                        }

                        smCs.SetAttribute(lstCssModelAttributes);
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
