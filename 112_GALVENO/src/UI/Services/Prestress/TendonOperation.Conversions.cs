/*
 * Converts tendon enums and span point kinds to and from numeric codes, fills new tendons with
 * default material and stressing data, and builds a first tendon layout for a design member. The
 * Convert* helpers turn enum values into code strings, and the *Back helpers turn integer codes
 * into enum values. The two directions of each pair are separate if chains, so a new code has to
 * be added to both. SetDefaultsToTendon finds a prestressing steel material and writes fixed
 * defaults onto a bonded tendon or a pretensioned group. CreateTendonSourceGeometryPolygon splits
 * the members into spans, merges spans by creation type, adds plan and elevation points for each
 * span, then calls Modify and shifts the tendon sideways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure.Prestress.Tools;
using CI.Geometry3D;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Extension.Presentation;
using CI.DataModel;
using GALVENO.StructuralModelTools;
using GALVENO.StructModel.Structure.Prestress;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Services;
using CI.Common.CheckMember;
using GALVENO.StructuralModelTools.CrossSection;
using GALVENO.StructuralModelTools.PrestressOperations;
using GALVENO.Services.Locks;
using GALVENO.ProjectUI;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class TendonOperation
    {
        /// <summary>
        /// Maps an integer procedure code to a ProcedureType. Only 2, 3, 4, 5 and 6 have their own
        /// value, and every other integer, including 0, 1 and negatives, gives UserDefine. Each
        /// test is a separate equality check, so their order does not change the result.
        /// </summary>
        private static ProcedureType ConvertProcedureTypeBack(int type)
        {
            if (type == 6)
                return ProcedureType.IdealizedPretension;
            else if (type == 4)
                return ProcedureType.PreTension;
            else if (type == 2)
                return ProcedureType.PostTension;
            else if (type == 5)
                return ProcedureType.ExternalTendonDeformable;
            else if (type == 3)
                return ProcedureType.PostTensionCanCounterStress;
            else
                return ProcedureType.UserDefine;
        }

        #region convert enum back to code
        /// <summary>
        /// Any duct material other than Plastic gives "1" and Plastic gives "2", so the code string
        /// can tell apart only these two groups.
        /// </summary>
        private static string ConvertDuctMat(MaterialDuct matDuct)
        {
            if (matDuct != MaterialDuct.Plastic)
                return "1";
            else
                return "2";
        }

        /// <summary>
        /// Builds the code from the enum member's name. When the name contains "Type", the first
        /// four characters are cut off, so TypeA becomes "A" and TypeF becomes "F". A name without
        /// "Type", such as NotDefined, gives "0". Remove(0, 4) always drops the first four
        /// characters, wherever "Type" occurs in the name.
        /// </summary>
        private static string ConvertSpanType(SourceGeometrySpanType spanType)
        {
            string type = spanType.ToString();

            if (type.Contains("Type"))
                return type.Remove(0, 4);
            else
                return "0";
        }

        /// <summary>
        /// Reads a numeric span type: 2 to 7 map in order to TypeA to TypeF, and any other integer,
        /// including 0 and 1, gives NotDefined. The strings written by ConvertSpanType are the
        /// letters left after "Type" is removed, not these integers.
        /// </summary>
        private static SourceGeometrySpanType ConvertSpanTypeBack(int type)
        {
            if (type == 2)
                return SourceGeometrySpanType.TypeA;
            else if (type == 3)
                return SourceGeometrySpanType.TypeB;
            else if (type == 4)
                return SourceGeometrySpanType.TypeC;
            else if (type == 5)
                return SourceGeometrySpanType.TypeD;
            else if (type == 6)
                return SourceGeometrySpanType.TypeE;
            else if (type == 7)
                return SourceGeometrySpanType.TypeF;
            else
                return SourceGeometrySpanType.NotDefined;
        }

        /// <summary>
        /// Sorts a span point by its runtime interface: "1" for a coordinate point, "2" for a
        /// horizontal-length point, "3" for a radius point, and "0" for anything else. Null also
        /// gives "0", because an is test is false for null. If one object implements more than one
        /// of these interfaces, the first matching check wins.
        /// </summary>
        private static string ConvertPointType(ITendonSourceGeometrySpanPointBase point)
        {
            if (point is ITendonSourceGeometrySpanPoint)
                return "1";
            else if (point is ITendonSourceGeometrySpanPointHorizontalLength)
                return "2";
            else if (point is ITendonSourceGeometrySpanPointRadius)
                return "3";
            else
                return "0";
        }

        /// <summary>
        /// Reads a point kind: 2 gives HorizontalLength and 3 gives Radius. Every other value,
        /// including 1 and the "0" written for unknown points, falls back to Coordinates.
        /// </summary>
        private static SourceGeometrySpanPointType ConvertPointTypeBack(int type)
        {
            if (type == 2)
                return SourceGeometrySpanPointType.HorizontalLength;
            else if (type == 3)
                return SourceGeometrySpanPointType.Radius;
            else
                return SourceGeometrySpanPointType.Coordinates;
        }

        /// <summary>
        /// Writes the vertical reference as "1" to "6", in the order FromBottom, FromCenter,
        /// FromTop, FromTopLeft, FromTopRight, FromCg. Any other enum value gives "0".
        /// </summary>
        private static string ConvertVertDistType(VerticalDistanceFrom type)
        {
            if (type == VerticalDistanceFrom.FromBottom)
                return "1";
            else if (type == VerticalDistanceFrom.FromCenter)
                return "2";
            else if (type == VerticalDistanceFrom.FromTop)
                return "3";
            else if (type == VerticalDistanceFrom.FromTopLeft)
                return "4";
            else if (type == VerticalDistanceFrom.FromTopRight)
                return "5";
            else if (type == VerticalDistanceFrom.FromCg)
                return "6";
            else
                return "0";
        }

        /// <summary>
        /// Reverses ConvertVertDistType for codes 1 to 6. Any other integer, including the "0"
        /// written for unlisted values, is read as FromBottom, the same as code 1.
        /// </summary>
        private static VerticalDistanceFrom ConvertVertDistTypeBack(int type)
        {
            if (type == 1)
                return VerticalDistanceFrom.FromBottom;
            else if (type == 2)
                return VerticalDistanceFrom.FromCenter;
            else if (type == 3)
                return VerticalDistanceFrom.FromTop;
            else if (type == 4)
                return VerticalDistanceFrom.FromTopLeft;
            else if (type == 5)
                return VerticalDistanceFrom.FromTopRight;
            else if (type == 6)
                return VerticalDistanceFrom.FromCg;
            else
                return VerticalDistanceFrom.FromBottom;
        }

        /// <summary>
        /// Writes the horizontal reference as "1" for FromCenter, "2" for FromLeft and "3" for
        /// FromRight, and "0" for any other enum value.
        /// </summary>
        private static string ConvertHorizontalDistanceFrom(HorizontalDistanceFrom type)
        {
            if (type == HorizontalDistanceFrom.FromCenter)
                return "1";
            else if (type == HorizontalDistanceFrom.FromLeft)
                return "2";
            else if (type == HorizontalDistanceFrom.FromRight)
                return "3";
            else
                return "0";
        }

        /// <summary>
        /// Reverses ConvertHorizontalDistanceFrom for codes 1 to 3. Any other integer, including 0,
        /// is read as FromCenter, the same as code 1.
        /// </summary>
        private static HorizontalDistanceFrom ConvertHorizontalDistanceFromBack(int type)
        {
            if (type == 1)
                return HorizontalDistanceFrom.FromCenter;
            else if (type == 2)
                return HorizontalDistanceFrom.FromLeft;
            else if (type == 3)
                return HorizontalDistanceFrom.FromRight;
            else
                return HorizontalDistanceFrom.FromCenter;
        }

        #endregion

        /// <summary>
        /// Fills a newly created bonded tendon with default counts, material, friction, stresses,
        /// anchorage set, durations and duct data. A null argument leaves everything untouched. The
        /// material is found once per project and cached in
        /// ProjectConcreteCalcData.DefaultTendonMaterial, so later tendons reuse it without another
        /// lookup.
        /// </summary>
        private static void SetDefaultsToTendon(TendonDesignerProject project,
            IBondedTendon bondedTendon
            )
        {
            if (bondedTendon != null)
            {
                // The same object is used through ITendon for counts, material and diameter, and
                // through ITendonCalculationData for the stressing data, so it must implement
                // both. If it does not, an as cast gives null and the next assignment through it
                // throws.
                ITendon tendon = bondedTendon as ITendon;
                tendon.NumberOfStrand = 1;
                tendon.NumberTendonInGroup = 1;

                //set material
                IMatPrestressSteel mat = project.ProjectConcreteCalcData.DefaultTendonMaterial;
                // Runs only when the project has no default material yet. It picks a material code
                // by factory type, reuses an element with that code from the container, and
                // creates a new material only when none is found.
                if (mat == null)
                {
                    var container = project.ContainerStorage.GetContainer<IMatPrestressSteel>();
                    IMaterialFactory matFactory = project.StructuralModel.MaterialFactory;


                    // Code 0 is used for any factory that is neither the ECEN nor the SIA factory;
                    // those two factories each get their own fixed code below.
                    int code = 0;

                    if (matFactory is GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN)
                        code = 39;
                    else if (matFactory is GALVENO.StructModel.Libraries.Material.SIA.MaterialFactorySIA)
                        code = 7;

                    // Looking in the container first reuses a project material that already has
                    // this code instead of creating a second one. If several share the code, the
                    // first one in enumeration order is taken.
                    mat = container.GetElements().Values.FirstOrDefault(m => m.Code == code);
                    if (mat == null)
                        mat = matFactory.CreateMatPrestressSteel(code) as IMatPrestressSteel;

                    // Storing the material here means the next call skips this whole block and
                    // uses the cached material.
                    project.ProjectConcreteCalcData.DefaultTendonMaterial = mat;
                }

                // The maximum stress comes from the chosen material and the project's concrete
                // setup, not from the tendon, so it is worked out before the material is assigned.
                var maxTendonStress = TendonViewModel.MaxTendonStress(mat, project.ConcreteSetup).Value;
                // The initial and correcting stresses at both ends all get this one maximum value.
                // The friction coefficient is set to 0.2 and the unintended angular change to
                // 0.001 per unit. The anchorage set is 5L * 1L / 1000.0, which gives 0.005 as a
                // double at each end. The durations are 300 and 500, the indication is Out, and
                // the procedure is a PostTension type from the model's prestress factory.
                tendon.Material = mat;

                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).FrictionCoefficient = 0.2;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).UnintendedAngularChangePerUnit = 0.001;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).InitialStressBegin = maxTendonStress;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).InitialStressEnd = maxTendonStress;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).StressDuringCorrectingBegin = maxTendonStress;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).StressDuringCorrectingEnd = maxTendonStress;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).AnchorageSetBegin = 5L * 1L / 1000.0;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).AnchorageSetEnd = 5L * 1L / 1000.0;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).DurationOfKeepingStress = 300;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).DurationOfShortTermRelaxation = 500;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).Indication = TendonIndication.Out;
                (bondedTendon as GALVENO.Services.Prestress.ITendonCalculationData).StressingProcedure = project.StructuralModel.PrestressFactory.CreateStressingProcedureType(ProcedureType.PostTension);
                // The duct diameter is copied from the tendon after its counts and material are
                // set. The duct material is always Metal here, which ConvertDuctMat writes as "1".
                bondedTendon.Duct.Diameter = tendon.Diameter;
                bondedTendon.Duct.Material = MaterialDuct.Metal;
            }
        }

        /// <summary>
        /// The pretensioned version sets counts, material, a reduced initial stress, durations, the
        /// indication and an IdealizedPretension procedure on the group. A null group is ignored.
        /// </summary>
        private static void SetDefaultsToTendon(TendonDesignerProject project,
            IPretensionedTendonGroup pretensionedTendonGroup
            )
        {
            if (pretensionedTendonGroup != null)
            {
                pretensionedTendonGroup.NumberOfStrand = 1;
                pretensionedTendonGroup.NumberTendonInGroup = 1;

                //set material
                IMatPrestressSteel mat = project.ProjectConcreteCalcData.DefaultTendonMaterial;
                // When the project has no default, the material is requested from the factory with
                // the same code choice as the bonded version. It is neither looked up in the
                // material container nor stored as the project default, so the factory is called
                // again on every such call.
                if (mat == null)
                {
                    IMaterialFactory matFactory = project.StructuralModel.MaterialFactory;

                    int code = 0;

                    if (matFactory is GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN)
                        code = 39;
                    else if (matFactory is GALVENO.StructModel.Libraries.Material.SIA.MaterialFactorySIA)
                        code = 7;

                    mat = matFactory.CreateMatPrestressSteel(code) as IMatPrestressSteel;
                }
                // Only InitialStressBegin is set, to 45 * 1e6 below the maximum; for a maximum of
                // 1.4e9 that gives 1.355e9. End stresses, friction and anchorage set are not
                // touched by this method.
                var maxTendonStress = TendonViewModel.MaxTendonStress(mat, project.ConcreteSetup).Value;
                pretensionedTendonGroup.Material = mat;

                (pretensionedTendonGroup as GALVENO.Services.Prestress.ITendonCalculationData).InitialStressBegin = maxTendonStress - 45 * 1e6;
                (pretensionedTendonGroup as GALVENO.Services.Prestress.ITendonCalculationData).DurationOfKeepingStress = 300;
                (pretensionedTendonGroup as GALVENO.Services.Prestress.ITendonCalculationData).DurationOfShortTermRelaxation = 500;
                (pretensionedTendonGroup as GALVENO.Services.Prestress.ITendonCalculationData).Indication = TendonIndication.Out;
                (pretensionedTendonGroup as GALVENO.Services.Prestress.ITendonCalculationData).StressingProcedure = project.StructuralModel.PrestressFactory.CreateStressingProcedureType(ProcedureType.IdealizedPretension);
            }
        }

        /// <summary>
        /// Returns the first load case marked as permanent prestressing in the project's load case
        /// container, or null when no case is marked.
        /// </summary>
        [Obsolete]
        private static ILoadCase SelectLCP(TendonDesignerProject project, IDesignMember designMember)
        {
            ILoadCase lcPrestress = null;

            // Select existing Loadcase for Pretress			
            lcPrestress = project.ContainerStorage.GetContainer<ILoadCase>()
                    .FirstOrDefault(lc => lc.IsPermanentPrestressing);

            return lcPrestress;
        }

        /// <summary>
        /// Builds the default 2D source geometry of a new tendon along the given members. The plan
        /// polygon is a straight line, and the elevation polygon has points that follow the span
        /// layout. The tendon is then shifted sideways by an amount that depends on how many bonded
        /// tendons the design member's prestressed attribute holds. The method always returns true,
        /// so problems show up only as exceptions, for example when members or the XY spans are
        /// empty.
        /// </summary>
        private static bool CreateTendonSourceGeometryPolygon(TendonDesignerProject project, IDesignMember designMember, ITendon newTendon, IList<IMember1D> members, TendonCreationType typ)
        {
            // For a staged structure the spans are split against the last construction stage in
            // time order. Otherwise null is passed and no stage limits the split.
            IConstructionStage constrainingConstructionStage = null;
            bool constructionStageOn;
            if (StructuralModelTools.ConstructionStageTools.IsStructureStaged(project.StructuralModel, out constructionStageOn))
            {
                IEnumerable<IConstructionStage> constructionStages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                if (constructionStages != null)
                    constrainingConstructionStage = constructionStages.LastOrDefault();
            }
            // These spans, taken in the XZ projection, decide how many elevation points the tendon
            // gets and where they go.
            IList<BeamSpan> spans = BeamDecomposer.GetSpans(members, Projection2D.XZ, project.StructuralModel, constrainingConstructionStage, false, false, false);

            // Polygon2 and Polygon3 treat the whole member as one span. The first span keeps its
            // begin data and takes over the end bottom, top, position and support of the last
            // span, so it runs from the first span's BeginDx to the last span's EndDx. A single
            // span is left as it is.
            if (typ == TendonCreationType.Polygon2 || typ == TendonCreationType.Polygon3)
            {
                if (spans.Count > 1)
                {
                    BeamSpan spanFirst = spans[0];
                    BeamSpan spanLast = spans[spans.Count - 1];

                    spanFirst.EndBottom = spanLast.EndBottom;
                    spanFirst.EndTop = spanLast.EndTop;
                    spanFirst.EndDx = spanLast.EndDx;
                    spanFirst.EndSupport = spanLast.EndSupport;

                    // A new list holding only the merged span replaces the result, so the middle
                    // spans are dropped rather than edited.
                    spans = new List<BeamSpan>();
                    spans.Add(spanFirst);
                }
            }
            else if (typ == TendonCreationType.Polygon1)
            {
                // Polygon1 keeps every span but folds a very short end span into its neighbour.
                // The comment below refers to a mid support placed slightly off the end.
                bool first = false;
                bool last = false;

                //the mid support on silghtly different position
                if (spans.Count > 1)
                {
                    BeamSpan spanA = spans[0];
                    BeamSpan spanB = spans[1];

                    // The first span counts as short when it is less than a tenth of the second.
                    // Lengths 0.5 and 10 give 0.5 < 1.0, so the spans are merged; 1.5 and 10 are
                    // kept apart. Two spans cannot pass both this test and the mirrored one, since
                    // each would have to be shorter than a tenth of the other.
                    if (spanA.GetLength() < (spanB.GetLength()) * 0.1)
                        first = true;

                    // With exactly two spans, these indices point at the same pair as the first
                    // test, only in reverse roles.
                    spanA = spans[spans.Count - 2];
                    spanB = spans[spans.Count - 1];

                    if (spanB.GetLength() < (spanA.GetLength()) * 0.1)
                        last = true;
                }

                // The first span takes the second span's end data, and the second span is then
                // removed. BeginSupport becomes Pinned when the first span's own begin was Pinned
                // or the second span's begin was Free; otherwise it becomes Fixed.
                if (first)
                {
                    BeamSpan spanFirst = spans[0];
                    BeamSpan spanSecond = spans[1];

                    spanFirst.EndBottom = spanSecond.EndBottom;
                    spanFirst.EndTop = spanSecond.EndTop;
                    spanFirst.EndDx = spanSecond.EndDx;
                    spanFirst.EndSupport = spanSecond.EndSupport;
                    spanFirst.BeginSupport = (spanFirst.BeginSupport == SupportTypeInDirrection.Pinned || spanSecond.BeginSupport == SupportTypeInDirrection.Free) ? SupportTypeInDirrection.Pinned : SupportTypeInDirrection.Fixed;

                    spans.RemoveAt(1);
                }

                // Runs after the first merge may have removed an element, so the indices come from
                // the shortened list. For three spans of 0.5, 10 and 0.5, the first merge leaves
                // two spans, and this step then joins them into one.
                if (last)
                {
                    BeamSpan spanSecondToLast = spans[spans.Count - 2];
                    BeamSpan spanLast = spans[spans.Count - 1];

                    spanSecondToLast.EndBottom = spanLast.EndBottom;
                    spanSecondToLast.EndTop = spanLast.EndTop;
                    spanSecondToLast.EndDx = spanLast.EndDx;
                    // The end support becomes Pinned when the keeping span's end was Free or the
                    // removed span's end was Pinned; otherwise it becomes Fixed.
                    spanSecondToLast.EndSupport = (spanSecondToLast.EndSupport == SupportTypeInDirrection.Free || spanLast.EndSupport == SupportTypeInDirrection.Pinned) ? SupportTypeInDirrection.Pinned : SupportTypeInDirrection.Fixed;

                    spans.RemoveAt(spans.Count - 1);
                }
            }

            // create new polygons based on the span type
            ITendonGeometryItemFactory memberItemFactory = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();
            // The tendon's source geometry must be the 2D-polygon kind. For any other kind the as
            // cast gives null, and the first AddPoint throws.
            var srcGeom = newTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DPolygons;

            // dist, 0.07, is used both as the sideways spacing between tendons and as the vertical
            // offset of points from a face or from the center. valOffZ stays 0, so MoveTendon
            // shifts the tendon only sideways.
            double dist = 0.07;
            double valOffY = 0;
            double valOffZ = 0;

            // get details about the layout
            int cntTendon = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true).Tendons.OfType<IBondedTendon>().Count();

            // The shift alternates from side to side in steps of dist: 0 or 1 tendons give 0, 2
            // give +0.07, 3 give -0.07, 4 give +0.14 and 5 give -0.14. The int cast changes
            // nothing, because cntTendon / 2 is already integer division.
            if (cntTendon % 2 == 0)
            {
                valOffY = ((int)(cntTendon / 2)) * dist;
            }
            else
            {
                valOffY = -((int)(cntTendon / 2)) * dist;
            }

            // The plan polygon uses its own XY split and takes only the begin of the first span
            // and the end of the last. An empty result makes spansXY[0] throw.
            IList<BeamSpan> spansXY = BeamDecomposer.GetSpans(members, Projection2D.XY, project.StructuralModel, constrainingConstructionStage, true, false, false);
            BeamSpan spanFirstXY = spansXY[0];
            BeamSpan spanLastXY = spansXY[spansXY.Count - 1];

            // Both plan points lie on the centroid with zero offset, so the tendon is straight in
            // plan over its whole length before MoveTendon shifts it.
            ITendonSourceGeometryPolygonPoint polyPoint = memberItemFactory.CreateSourceGeometryPolygonPoint();
            polyPoint.VerticalDistance = VerticalDistanceFrom.FromCg;
            polyPoint.VerticalDistanceValue = 0;
            polyPoint.HorizontalDistanceValue = spanFirstXY.BeginDx;
            srcGeom.PolygonXY.AddPoint(polyPoint);
            ITendonSourceGeometryPolygonPoint polyPoint2 = memberItemFactory.CreateSourceGeometryPolygonPoint();
            polyPoint2.VerticalDistance = VerticalDistanceFrom.FromCg;
            polyPoint2.VerticalDistanceValue = 0;
            polyPoint2.HorizontalDistanceValue = spanLastXY.EndDx;
            srcGeom.PolygonXY.AddPoint(polyPoint2);

            //upper
            ITendonSourceGeometryPolygonPoint pointTop = null;

            // The tendon counts as a top tendon when the local Z axis of the first member's first
            // geometry segment, at its start, points downward by more than 1e-10.
            bool topTendon = GeomOperation.GetTransformation(members[0].Geometry[0], 0).AxisZ.DirectionZ.IsLesser(0, 1e-10);

            // orientetion is -1 for a top tendon and +1 otherwise, and it multiplies every
            // vertical offset below.
            double orientetion = topTendon ? -1 : 1;

            // Only the first span adds a begin point, because pointTop stays null until a point
            // has been added. Every span adds its inner points and its end point, so two
            // neighbouring spans share one support point, whose height follows the earlier span's
            // end rule. Two vertical positions recur. Position A is measured from the top face
            // (the bottom face for a top tendon) with dist * orientetion, or from the center with
            // -dist * orientetion on a flat span. Position B swaps the faces and the signs.
            foreach (var span in spans)
            {
                // A span is flat when its top and bottom are equal at the begin, within 1e-9. On a
                // flat span the offsets are measured from the center instead of from a face.
                bool flatSpan = (span.BeginTop - span.BeginBottom).IsZero(1e-9);

                // Polygon3 places only a begin point on the first span and an end point on the
                // last, both at position A. After the merge above there is usually one span, so
                // both blocks run in the same pass and use the same flatness, giving a line at a
                // constant offset.
                if (typ == TendonCreationType.Polygon3)
                {
                    if (pointTop == null)
                    {
                        pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                        if (flatSpan)
                        {
                            pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                            pointTop.VerticalDistanceValue = -dist * orientetion;
                        }
                        else
                        {
                            pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                            pointTop.VerticalDistanceValue = dist * orientetion;
                        }
                        pointTop.HorizontalDistanceValue = span.BeginDx;
                        srcGeom.PolygonXZ.AddPoint(pointTop);
                    }
                    // This holds for the final span of the list, so the end point is added once,
                    // on the last pass.
                    if (span == spans.LastOrDefault())
                    {
                        pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                        if (flatSpan)
                        {
                            pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                            pointTop.VerticalDistanceValue = -dist * orientetion;
                        }
                        else
                        {
                            pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                            pointTop.VerticalDistanceValue = dist * orientetion;
                        }
                        pointTop.HorizontalDistanceValue = span.EndDx;
                        srcGeom.PolygonXZ.AddPoint(pointTop);
                    }
                }
                else
                {
                    // The other creation types shape each span by its span type, using the
                    // centroid, position A at inner fractions of the length, and position B at
                    // some ends. A span type not listed here adds no points and leaves pointTop as
                    // it was, so a later span can still add the begin point.
                    switch (span.GetSpanType())
                    {
                        // Centroid at the begin (first span only), position A at 30 % and 70 % of
                        // the length, and centroid at EndDx. For BeginDx 2 and length 10, the
                        // inner points lie at 5 and 9.
                        case BeamSpanType.Continuous_IP_OC_Normal:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                                pointTop.VerticalDistanceValue = 0;
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.3;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.7;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                            pointTop.VerticalDistanceValue = 0;
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                        // Centroid at the begin, position A at 30 % and 60 % of the length, and
                        // position B at the end. For BeginDx 0 and length 10, the inner points lie
                        // at 3 and 6.
                        case BeamSpanType.PlateNormal:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                                pointTop.VerticalDistanceValue = 0;
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.3;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.6;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                        // Position B at the begin, position A at 40 % and 70 % of the length, and
                        // centroid at the end.
                        case BeamSpanType.Discontinuous_NIT_OC:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                if (flatSpan)
                                {
                                    pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                    pointTop.VerticalDistanceValue = dist * orientetion;
                                }
                                else
                                {
                                    pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                    pointTop.VerticalDistanceValue = -dist * orientetion;
                                }
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.4;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.7;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                            pointTop.VerticalDistanceValue = 0;
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                        // Position A at 40 % and 60 % of the length, and position B at both the
                        // begin and the end. No other span type puts position B at both ends.
                        case BeamSpanType.Discontinuous_NOT_IC:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                if (flatSpan)
                                {
                                    pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                    pointTop.VerticalDistanceValue = dist * orientetion;
                                }
                                else
                                {
                                    pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                    pointTop.VerticalDistanceValue = -dist * orientetion;
                                }
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.4;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromBottom : VerticalDistanceFrom.FromTop;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.BeginDx + span.GetLength() * 0.6;
                            srcGeom.PolygonXZ.AddPoint(pointTop);

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                        // Only two points: position B at the begin and the centroid at the end,
                        // with no inner points.
                        case BeamSpanType.Discontinuous_NIT_IC:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                if (flatSpan)
                                {
                                    pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                    pointTop.VerticalDistanceValue = dist * orientetion;
                                }
                                else
                                {
                                    pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                    pointTop.VerticalDistanceValue = -dist * orientetion;
                                }
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                            pointTop.VerticalDistanceValue = 0;
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                        // Centroid at the begin and position B at the end, again with no inner
                        // points.
                        case BeamSpanType.Discontinuous_NOT_OC:
                            if (pointTop == null)
                            {
                                pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCg;
                                pointTop.VerticalDistanceValue = 0;
                                pointTop.HorizontalDistanceValue = span.BeginDx;
                                srcGeom.PolygonXZ.AddPoint(pointTop);
                            }

                            pointTop = memberItemFactory.CreateSourceGeometryPolygonPoint();
                            if (flatSpan)
                            {
                                pointTop.VerticalDistance = VerticalDistanceFrom.FromCenter;
                                pointTop.VerticalDistanceValue = dist * orientetion;
                            }
                            else
                            {
                                pointTop.VerticalDistance = topTendon ? VerticalDistanceFrom.FromTop : VerticalDistanceFrom.FromBottom;
                                pointTop.VerticalDistanceValue = -dist * orientetion;
                            }
                            pointTop.HorizontalDistanceValue = span.EndDx;
                            srcGeom.PolygonXZ.AddPoint(pointTop);
                            break;
                    }
                }
            }

            //change origin
            srcGeom.PolygonXY.ReferenceGeometry = newTendon.Geometry.ReferenceGeometry;
            // Both polygons now share the tendon's reference geometry, and they are set before
            // Modify runs.
            srcGeom.PolygonXZ.ReferenceGeometry = newTendon.Geometry.ReferenceGeometry;

            // Modify is called once, after all points and both references have been set.
            srcGeom.Modify();

            // The sideways shift worked out from the tendon count is applied only here, after the
            // geometry has been modified.
            MoveTendon(newTendon, valOffY, valOffZ);

            return true;
        }
    }
}
