/*
 * Converts imported MIDAS data into the structural model's members, cross-sections and node
 * points, working with lookup maps the partial class fills elsewhere (mapCsss, mapMaterials,
 * mapCssOffsets, cssNames, contPoints). SetEccentricities turns the stored offset record and the
 * bounding boxes of an element's release-offset sections into axis offsets. CreateCss resolves a
 * cross-section for a section and material uid pair by reusing, cloning or creating a placeholder,
 * and records new sections in the maps. AddNodes parses coordinate lines into new or updated
 * points, and AddSegment joins two points looked up by uid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Only elements with both begin and end release offsets get new offsets, but the status
        /// update runs whenever the begin offset exists, even if the end one is null.
        /// </summary>
        private void SetEccentricities(IElement1D elem, OffsetCss offset)
        {
            if (elem.BegReleaseOffset != null)
            {
                if (elem.EndReleaseOffset != null)
                {
                    Rect rectBeg = CssIndexesOfY12.GetBBox(elem.BegReleaseOffset);
                    Rect rectEnd = CssIndexesOfY12.GetBBox(elem.EndReleaseOffset);

                    // All four axis offsets and both begin hinge eccentricities start at zero, so
                    // a formula that sets only one axis leaves the other at zero. An unknown or
                    // null formula leaves only the CV terms added below.
                    elem.YAxisStartOffset = 0;
                    elem.ZAxisStartOffset = 0;
                    elem.YAxisEndOffset = 0;
                    elem.ZAxisEndOffset = 0;
                    elem.HingeYEccentricityAtBeg = 0;
                    elem.HingeZEccentricityAtBeg = 0;

                    // Prismatic elements have one section, so the end values are forced equal to
                    // the begin values before the end offsets are computed from them.
                    if (!(elem is ITaperedElement))
                    {
                        offset.CGEndY = offset.CGBegY;
                        offset.CGEndZ = offset.CGBegZ;
                        offset.SCEndY = offset.SCBegY;
                        offset.SCEndZ = offset.SCBegZ;
                        offset.EccEndY = offset.EccBegY;
                        offset.EccEndZ = offset.EccBegZ;
                        offset.RefEndY = offset.RefBegY;
                        offset.RefEndZ = offset.RefBegZ;
                        offset.CVEndY = offset.CVBegY;
                        offset.CVEndZ = offset.CVBegZ;
                    }

                    double signY = 1.0;
                    double signZ = 1.0;

                    // Each case takes an edge of the bounding box and negates it, so the chosen
                    // edge lands on the element axis. For example, with rectBeg X=-0.1, Y=-0.2,
                    // Width=0.2, Height=0.4, OFFSET_R1 gives YAxisStartOffset=0.1 and
                    // ZAxisStartOffset=-(−0.2+0.4)=-0.2. The cases that use the Y edge also set
                    // signY to -1.
                    if (offset.Formula != null)
                    {
                        switch (offset.Formula)
                        {
                            case Texts.OFFSET_L1:
                                elem.YAxisStartOffset = -rectBeg.X;
                                elem.ZAxisStartOffset = -rectBeg.Y;
                                elem.YAxisEndOffset = -rectEnd.X;
                                elem.ZAxisEndOffset = -rectEnd.Y;
                                signY = -1.0;
                                break;
                            case Texts.OFFSET_R1:
                                elem.YAxisStartOffset = -rectBeg.X;
                                elem.ZAxisStartOffset = -rectBeg.Bottom;
                                elem.YAxisEndOffset = -rectEnd.X;
                                elem.ZAxisEndOffset = -rectEnd.Bottom;
                                break;
                            case Texts.OFFSET_C1:
                                elem.YAxisStartOffset = -rectBeg.X;
                                elem.YAxisEndOffset = -rectEnd.X;
                                break;
                            case Texts.OFFSET_C2:
                                elem.YAxisStartOffset = -rectBeg.Right;
                                elem.YAxisEndOffset = -rectEnd.Right;
                                break;
                            case Texts.OFFSET_L2:
                                elem.ZAxisStartOffset = -rectBeg.Y;
                                elem.ZAxisEndOffset = -rectEnd.Y;
                                signY = -1.0;
                                break;
                            case Texts.OFFSET_R2:
                                elem.ZAxisStartOffset = -rectBeg.Bottom;
                                elem.ZAxisEndOffset = -rectEnd.Bottom;
                                break;
                            case Texts.OFFSET_L3:
                                elem.YAxisStartOffset = -rectBeg.Right;
                                elem.ZAxisStartOffset = -rectBeg.Y;
                                elem.YAxisEndOffset = -rectEnd.Right;
                                elem.ZAxisEndOffset = -rectEnd.Y;
                                signY = -1.0;
                                break;
                            case Texts.OFFSET_R3:
                                elem.YAxisStartOffset = -rectBeg.Right;
                                elem.ZAxisStartOffset = -rectBeg.Bottom;
                                elem.YAxisEndOffset = -rectEnd.Right;
                                elem.ZAxisEndOffset = -rectEnd.Bottom;
                                break;
                        }
                    }

                    // The CV terms are crossed: the Z component is added to the Y-axis offset and
                    // the Y component to the Z-axis offset. signZ stays 1.0 and is never changed,
                    // and signY mirrors the Y component for the cases that set it to -1.
                    elem.YAxisStartOffset = elem.YAxisStartOffset + signZ * offset.CVBegZ;
                    elem.ZAxisStartOffset = elem.ZAxisStartOffset + signY * offset.CVBegY;
                    elem.YAxisEndOffset = elem.YAxisEndOffset + signZ * offset.CVEndZ;
                    elem.ZAxisEndOffset = elem.ZAxisEndOffset + signY * offset.CVEndY;
                }

                Util.UpdateElementStatus(elem);
            }
        }

        /// <summary>
        /// Resolution order: an existing mapped section with the same material, then a clone of the
        /// first mapped section with the new material, then the model container by uidCss, and
        /// finally a 0.1 by 0.1 rectangular placeholder.
        /// </summary>
        private ICrossSection CreateCss(IStructuralModel structuralModel, int uidCss, int uidMat, string midasIdent)
        {
            ISimpleConversionTableString conv = structuralModel.Application().GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "Midas");

            IList<ICrossSection> sames;
            if (mapCsss.TryGetValue(uidCss, out sames) == true)
            {
                foreach (ICrossSection same in sames)
                {
                    // Only the first component's material is compared. A mapped section whose
                    // components use mixed materials matches on that first one alone.
                    if (same != null && same.GeneralData.Components[0].Material.Uid == uidMat)
                    {
                        return same;
                    }
                }
                if (sames.Count > 0)
                {
                    ICrossSection css = sames[0];
                    if (css != null)
                    {
                        IMaterial mat;
                        // If uidMat has no mapped material, no clone is made and control falls
                        // through to the container lookup below.
                        if (mapMaterials.TryGetValue(uidMat, out mat) == true)
                        {
                            ICrossSection clone = (css as ICloneable).Clone() as ICrossSection;
                            foreach (ICssComponent cmp in clone.GeneralData.Components)
                            {
                                cmp.Material = mat;
                            }
                            string info = string.Format("CLONE: UID: '{0}', MAT_UID: '{1}'", uidCss, uidMat);
                            int num = 0;
                            bool clonedCss;
                            // The clone gets a fresh model uid, and the conversion table records
                            // the info key only when GetUidCss reports that a cloned section was
                            // allocated.
                            int uidIdea = CssIndexesOfY12.GetUidCss(this, conv, info, true, ref num, out clonedCss);
                            structuralModel.GetContainer<ICrossSection>().AddWithId(clone, uidIdea);
                            if (clonedCss == true)
                            {
                                conv.Add(info, uidIdea);
                            }
                            // Adding the clone to the same list lets a later call with this uidCss
                            // and uidMat return it from the loop above instead of cloning again.
                            sames.Add(clone);
                            OffsetCss offsetOrig;
                            // The clone shares the offset record of its source section. An offset
                            // already stored under the new uid is kept as it is.
                            if (mapCssOffsets.TryGetValue(css.Uid, out offsetOrig) == true && mapCssOffsets.ContainsKey(uidIdea) == false)
                            {
                                mapCssOffsets[uidIdea] = offsetOrig;
                            }
                            return clone;
                        }
                    }
                }
            }

            ICrossSection csIdea = null;
            // A section found in the container is returned as is and is not added to mapCsss, so
            // the clone path above cannot use it.
            if (structuralModel.GetContainer<ICrossSection>().GetModelItemByUid(uidCss, out csIdea) == false)
            {
                unrecognizedCss.Add(uidCss);
                IMaterial mat = null;
                bool found = mapMaterials.TryGetValue(uidMat, out mat);
                // With no material for uidMat, the placeholder takes the first material the map
                // enumerates. If the map is empty, mat stays null.
                if (mat == null)
                {
                    IList<IMaterial> mats = mapMaterials.Values.ToList();
                    if (mats.Count > 0)
                    {
                        mat = mats[0];
                    }
                }
                csIdea = CrossSection.CreateRectangularSection(structuralModel.Application(), 0.1, 0.1, mat, uidCss);
                string name = string.Empty;
                // The imported name is kept when one exists. Otherwise the uid is embedded in a
                // marker name, so unrecognized sections can be found after import.
                if (cssNames.TryGetValue(uidCss, out name) == true)
                {
                    csIdea.Name = name;
                }
                else
                {
                    csIdea.Name = "IDEA_UNRECOGNIZED_CSS_" + uidCss;
                }

                IList<ICrossSection> list = null;
                if (mapCsss.TryGetValue(uidCss, out list) == false)
                {
                    list = new List<ICrossSection>();
                    mapCsss[uidCss] = list;
                }
                list.Add(csIdea);
            }

            return csIdea;
        }

        /// <summary>
        /// Returns null when either end node uid is missing from contPoints, so callers must handle
        /// a segment that could not be built.
        /// </summary>
        private ISegment3D AddSegment(IStructuralModel structuralModel, int uid, int uidNodeBeg, int uidNodeEnd)
        {
            IPoint3D p1 = null;
            IPoint3D p2 = null;
            if (contPoints.TryGetValue(uidNodeBeg, out p1) == true)
            {
                if (contPoints.TryGetValue(uidNodeEnd, out p2) == true)
                {
                    ILineSegment3D seg3d = structuralModel.GeomFactory3D().CreateLineSegment3D(uid);
                    seg3d.StartPoint = p1;
                    seg3d.EndPoint = p2;
                    return seg3d;
                }
            }
            return null;
        }

        private void AddNodes(IStructuralModel structuralModel, IList<string> textLines)
        {
            IContainer<IPoint3D> contIdeaPoints = structuralModel.GetContainer<IPoint3D>();
            IList<string> list = Util.GetItemsBetweenTags(textLines, Texts.NODE_TAG);
            char separator = ',';
            IGeomItemFactory3D geomFactory = structuralModel.GeomFactory3D();
            foreach(string text in list)
            {
                // Each node line must split on commas into exactly four fields, uid then X, Y and
                // Z. Any other count is skipped silently.
                string[] words = text.Split(new char[] { separator });
                if (words.Length == 4)
                {
                    int uid = 0;
                    double x = 0.0;
                    double y = 0.0;
                    double z = 0.0;
                    IPoint3D ptIdea = null;
                    // A line with a non-integer uid is skipped. A coordinate that fails to parse
                    // keeps its 0.0 default and the node is still stored.
                    if (int.TryParse(words[0], out uid) == true)
                    {
                        // NumberStyles.Any with the invariant culture accepts a period decimal
                        // point, exponents and signs. Commas cannot reach here because they were
                        // used to split the line.
                        NumberStyles styles = NumberStyles.Any;
                        bool foundX = double.TryParse(words[1], styles, CultureInfo.InvariantCulture, out x);
                        bool foundY = double.TryParse(words[2], styles, CultureInfo.InvariantCulture, out y);
                        double.TryParse(words[3], styles, CultureInfo.InvariantCulture, out z);

                        // Coordinates are scaled before they are stored, so existing and new
                        // points both receive values already in model length units.
                        ScaleLength(ref x);
                        ScaleLength(ref y);
                        ScaleLength(ref z);

                        // A uid already present in the point container has its point moved in
                        // place and its status refreshed. Otherwise a new point is created with
                        // the same uid.
                        if (contIdeaPoints.TryGetValue(uid, out ptIdea) == true)
                        {
                            ptIdea.X = x;
                            ptIdea.Y = y;
                            ptIdea.Z = z;

                            Util.UpdateElementStatus(ptIdea as IModelItem);
                        }
                        else
                        {
                            // The custom data tag joins a fixed prefix with the point's uid, tying
                            // the created point back to its source node id.
                            Point3D pt = geomFactory.CreatePoint3D(x, y, z, uid) as Point3D;
                            pt.AddCustomData(Texts.UID_MODEL_INFO + pt.Uid);
                        }
                    }
                }
            }
        }
    }
}
