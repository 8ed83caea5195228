/*
 * Fills already-created structural-model objects from their open-model counterparts: cross-section
 * thermal and creep attributes, point imperfections, rebar shapes and general rebars. Each
 * converter with the (creator, openObj, smObj, openModel, refMap, messages) signature casts both
 * objects and returns true without touching the target when either cast fails. Otherwise it copies
 * values across, maps enums case by case and rebuilds geometry as CI.Geometry3D types. Referenced
 * items such as location, material, shape, pattern and cross-section go through ConvertChild with
 * the same creator, reference map and messages. Hooks and points are built directly by small
 * private helpers, and an unsupported hook or segment kind throws NotSupportedException.
 */
namespace StructuralModelTools.Creator
{
    using System.Windows;
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Loading;
    using CI.Material;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Loads;
    using GALVENO.StructModel.Structure;
    using CI.StructuralElements;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.CrossSection;
    using SyneLin.OpenModel.Geometry3D;
    using SyneLin.OpenModel.Message;

    public partial class ObjectsFactory
    {
        /// <summary>
        /// Copies every thermal data entry of the open attribute into the target's ThermalData,
        /// keyed by the entry's material, and returns true whether or not anything was copied.
        /// </summary>
        private bool ConvertCssThermalAttribute(
            StructuralModelCreator creator,
            object openObj,
            object smObj,
            global::SyneLin.OpenModel.OpenModel openModel,
            ReferenceElementMap refMap,
            OpenMessages messages)
        {
            ComponentsThermalAttribute smAttribute = smObj as ComponentsThermalAttribute;

            if (smAttribute != null)
            {
                CrossSectionThermalAttribute openAttribute = openObj as CrossSectionThermalAttribute;

                if (openAttribute != null)
                {
                    foreach (CrossSectionComponentThermalData openData in openAttribute.GetThermalData())
                    {
                        ComponentThermalDataItem data = new ComponentThermalDataItem();
                        data.Name = openData.GetName();

                        // A limit other than Upper or Lower matches no case, so the new item keeps
                        // the default Limit it was created with.
                        switch (openData.GetLimit())
                        {
                            case global::SyneLin.OpenModel.CrossSection.ThermalConductivityLimit.Upper:
                                data.Limit = global::GALVENO.StructModel.Libraries.CrossSection.ThermalConductivityLimit.Upper;
                                break;

                            case global::SyneLin.OpenModel.CrossSection.ThermalConductivityLimit.Lower:
                                data.Limit = global::GALVENO.StructModel.Libraries.CrossSection.ThermalConductivityLimit.Lower;
                                break;
                        }

                        // The indexer adds or replaces. If two source entries name the same
                        // material, the later one wins, and keys already in ThermalData that the
                        // source does not mention stay as they were.
                        smAttribute.ThermalData[openData.GetMaterial()] = data;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// One source record can list several materials. The inner loop builds a separate item,
        /// including its own Custom polygon, for each material, so materials never share a mutable
        /// item.
        /// </summary>
        private bool ConvertCssCreepAttribute(
            StructuralModelCreator creator,
            object openObj,
            object smObj,
            global::SyneLin.OpenModel.OpenModel openModel,
            ReferenceElementMap refMap,
            OpenMessages messages)
        {
            ComponentsCreepCoefficientAttribute smAttribute = smObj as ComponentsCreepCoefficientAttribute;

            if (smAttribute != null)
            {
                CrossSectionCreepCoefficientAttribute openAttribute = openObj as CrossSectionCreepCoefficientAttribute;

                if (openAttribute != null)
                {
                    foreach (CrossSectionCreepCoefficientData openData in openAttribute.GetCreepCoefficientData())
                    {
                        foreach (int material in openData.GetMaterials())
                        {
                            ComponentCreepCoefficientDataItem data = new ComponentCreepCoefficientDataItem();

                            // Humidity value types are mapped one by one, and any value other than
                            // Custom or Undefined leaves the item's default in place; the same
                            // holds for the maximum below.
                            switch (openData.GetMinHumidityValueType())
                            {
                                case SyneLin.OpenModel.CrossSection.InputValueType.Custom:
                                    data.MinHumidityValueType = global::GALVENO.StructModel.Libraries.CrossSection.InputValueType.Custom;
                                    break;

                                case SyneLin.OpenModel.CrossSection.InputValueType.Undefined:
                                    data.MinHumidityValueType = global::GALVENO.StructModel.Libraries.CrossSection.InputValueType.Undefined;
                                    break;
                            }

                            switch (openData.GetMaxHumidityValueType())
                            {
                                case SyneLin.OpenModel.CrossSection.InputValueType.Custom:
                                    data.MaxHumidityValueType = global::GALVENO.StructModel.Libraries.CrossSection.InputValueType.Custom;
                                    break;

                                case SyneLin.OpenModel.CrossSection.InputValueType.Undefined:
                                    data.MaxHumidityValueType = global::GALVENO.StructModel.Libraries.CrossSection.InputValueType.Undefined;
                                    break;
                            }

                            // Custom is set only when the source has a values polygon with at
                            // least one point. A null or empty polygon leaves Custom at its
                            // default instead of assigning an empty polygon.
                            if (openData.GetValues() != null && openData.GetValues().GetPoints().Count > 0)
                            {
                                global::CI.Geometry2D.Polygon2D values = new global::CI.Geometry2D.Polygon2D();
                                foreach (global::SyneLin.OpenModel.Geometry2D.Point2D p in openData.GetValues().GetPoints())
                                {
                                    // Each source point becomes a System.Windows.Point with the
                                    // same coordinates, so a source point (20, 1.5) is added as
                                    // Point(20, 1.5), in the same order as in the source.
                                    values.Add(new Point(p.X, p.Y));
                                }

                                data.Custom = values;
                            }

                            data.TeImported = openData.GetTeImported();
                            data.HImported = openData.GetHImported();

                            // Keyed by material like the thermal data, so a material repeated
                            // across records ends up with the item built for its last occurrence.
                            smAttribute.CreepCoefficientData[material] = data;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the location and the imperfection vector on an existing point-imperfection object
        /// and returns true.
        /// </summary>
        private bool ConvertInitialImperfectionOfPoint(
            StructuralModelCreator creator,
            object openObj,
            object smObj,
            global::SyneLin.OpenModel.OpenModel openModel,
            ReferenceElementMap refMap,
            OpenMessages messages)
        {
            InitialImperfectionOfPoint smInitialImperfectionOfPoint = smObj as InitialImperfectionOfPoint;

            if (smInitialImperfectionOfPoint != null)
            {
                global::SyneLin.OpenModel.Model.InitialImperfectionOfPoint openInitialImperfectionOfPoint = openObj as global::SyneLin.OpenModel.Model.InitialImperfectionOfPoint;

                if (openInitialImperfectionOfPoint != null)
                {
                    // The location goes through ConvertChild like other referenced children. If
                    // the converted result is not an IPoint3D, the cast yields null and Location
                    // is cleared.
                    smInitialImperfectionOfPoint.Location = this.ConvertChild(creator, openInitialImperfectionOfPoint, "Location", openInitialImperfectionOfPoint.GetLocation(), openModel, refMap, messages) as IPoint3D;
                    // The displacement is copied component by component into a new vector, for
                    // example (0, 0.01, 0) stays (0, 0.01, 0).
                    smInitialImperfectionOfPoint.Imperfection = new global::CI.Geometry3D.Vector3D(openInitialImperfectionOfPoint.GetDisplacement().GetX(), openInitialImperfectionOfPoint.GetDisplacement().GetY(), openInitialImperfectionOfPoint.GetDisplacement().GetZ());
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null for a null hook and converts only bend hooks. Any other hook subtype
        /// throws, which aborts the calling shape conversion.
        /// </summary>
        private IRebarHookBase ConvertRebarHook(global::SyneLin.OpenModel.Model.RebarHookBase hook)
        {
            if (hook == null)
            {
                return null;
            }

            IRebarHookBase returned = null;

            if (hook is global::SyneLin.OpenModel.Model.RebarHookBend)
            {
                returned = new RebarHookBend();

                RebarHookBend smHook = returned as RebarHookBend;
                global::SyneLin.OpenModel.Model.RebarHookBend openHook = hook as global::SyneLin.OpenModel.Model.RebarHookBend;

                // Direction is rebuilt as a new CI vector from its three components, while the
                // scalar hook dimensions are copied unchanged.
                smHook.Direction = new global::CI.Geometry3D.Vector3D(openHook.GetDirection().GetX(), openHook.GetDirection().GetY(), openHook.GetDirection().GetZ());
                smHook.Extension = openHook.GetExtension();
                smHook.BendingDiameter = openHook.GetBendingDiameter();
                smHook.BendAngle = openHook.GetBendAngle();
                smHook.StraightLength = openHook.GetStraightLength();
            }
            else
            {
                throw new System.NotSupportedException();
            }

            return returned;
        }

        private IPoint3D ConvertPoint3D(global::SyneLin.OpenModel.Geometry3D.Point3D point)
        {
            return new global::CI.Geometry3D.Point3D(point.GetX(), point.GetY(), point.GetZ());
        }

        /// <summary>
        /// Keeps the point's radius alongside its coordinates, so bend information at the point
        /// survives the conversion.
        /// </summary>
        private IRebarPoint3D ConvertRebarPoint3D(global::SyneLin.OpenModel.Model.RebarPoint3D rebarPoint3D)
        {
            return new RebarPoint3D(rebarPoint3D.GetX(), rebarPoint3D.GetY(), rebarPoint3D.GetZ(), rebarPoint3D.GetRadius());
        }

        /// <summary>
        /// Builds a new stirrup pattern by copying the division, the three hook multiplicities, the
        /// alternation vector and the overlap misalignment.
        /// </summary>
        private IRebarStirrupPattern ConvertRebarStirrupPattern(global::SyneLin.OpenModel.Model.RebarStirrupPattern rebarStirrupPattern)
        {
            RebarStirrupPattern smPattern = new RebarStirrupPattern();

            smPattern.PiecewiseDivision = rebarStirrupPattern.GetPiecewiseDivision();
            smPattern.AnchorHookMultiplicity = rebarStirrupPattern.GetAnchorHookMultiplicity();
            smPattern.CrossHookMultiplicity = rebarStirrupPattern.GetCrossHookMultiplicity();
            smPattern.OverlapHookMultiplicity = rebarStirrupPattern.GetOverlapHookMultiplicity();
            smPattern.AnchorHooksAlternation = new global::CI.Geometry3D.Vector3D(rebarStirrupPattern.GetAnchorHooksAlternation().GetX(), rebarStirrupPattern.GetAnchorHooksAlternation().GetY(), rebarStirrupPattern.GetAnchorHooksAlternation().GetZ());
            smPattern.MisalignmentAtOverlap = rebarStirrupPattern.GetMisalignmentAtOverlap();
            return smPattern;
        }

        /// <summary>
        /// Rebuilds the rebar outline as a polyline from its start point plus the source segments
        /// in order, then attaches the converted start and end hooks.
        /// </summary>
        private bool ConvertRebarShape(StructuralModelCreator creator, object openObj, object smObj, global::SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            global::SyneLin.OpenModel.Model.RebarShape openShape = openObj as global::SyneLin.OpenModel.Model.RebarShape;
            RebarShape smShape = smObj as RebarShape;

            if (smShape == null || openShape == null)
            {
                return true;
            }

            RebarPolyLine3D polyLine = new RebarPolyLine3D();
            // The start point is stored separately from the segments; each segment below
            // contributes only its own defining points.
            polyLine.StartPoint = this.ConvertPoint3D(openShape.GetRebarPolyLine().GetStartPoint());

            var segments = openShape.GetRebarPolyLine().GetRebarSegments3DBase();
            foreach (var segment in segments)
            {
                IRebarSegment3DBase rebarSegment = null;

                if (segment is global::SyneLin.OpenModel.Model.RebarSegment3DLine)
                {
                    // A straight segment is created from its begin point alone.
                    rebarSegment = new RebarSegment3DLine(this.ConvertPoint3D(segment.GetBeg()));
                }
                else if (segment is global::SyneLin.OpenModel.Model.RebarSegment3DArc3Pts)
                {
                    global::SyneLin.OpenModel.Model.RebarSegment3DArc3Pts arc = segment as global::SyneLin.OpenModel.Model.RebarSegment3DArc3Pts;
                    // An arc is defined by its begin point plus the intermediate point returned by
                    // GetPoint on the three-point arc.
                    rebarSegment = new RebarSegment3DArc3Pts(this.ConvertPoint3D(segment.GetBeg()), this.ConvertPoint3D(arc.GetPoint()));
                }
                else
                {
                    // Throwing here leaves the target's Outline and hooks unassigned, because they
                    // are set only after the loop completes. The shape therefore keeps whatever
                    // outline it had before.
                    throw new System.NotSupportedException();
                }

                polyLine.RebarSegments.Add(rebarSegment);
            }

            smShape.Outline = polyLine;
            // Hooks are optional. A null hook at either end gives a null Beg or End, while an
            // unsupported hook type throws.
            smShape.Beg = this.ConvertRebarHook(openShape.GetBeg());
            smShape.End = this.ConvertRebarHook(openShape.GetEnd());

            return true;
        }

        /// <summary>
        /// Fills a general rebar from its open-model source: material, text, offset, type, shape,
        /// pattern and cross-section, resolving referenced items through ConvertChild.
        /// </summary>
        private bool ConvertRebarGeneral(StructuralModelCreator creator, object openObj, object smObj, global::SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            global::SyneLin.OpenModel.Model.RebarGeneral openRebarGeneral = openObj as global::SyneLin.OpenModel.Model.RebarGeneral;
            RebarGeneral smRebarGeneral = smObj as RebarGeneral;

            if (smRebarGeneral == null || openRebarGeneral == null)
            {
                return true;
            }

            smRebarGeneral.Material = this.ConvertChild(creator, openRebarGeneral, "Material", openRebarGeneral.GetMaterial(), openModel, refMap, messages) as IMatReinforcement;
            smRebarGeneral.Text = openRebarGeneral.GetText();

            // Location is cleared unconditionally, whatever the target held before.
            smRebarGeneral.Location = null;
            // A missing offset becomes a zero vector, so Offset is never left null after this
            // method.
            if (openRebarGeneral.GetOffset() != null)
            {
                smRebarGeneral.Offset = new global::CI.Geometry3D.Vector3D(openRebarGeneral.GetOffset().GetX(), openRebarGeneral.GetOffset().GetY(), openRebarGeneral.GetOffset().GetZ());
            }
            else
            {
                smRebarGeneral.Offset = new global::CI.Geometry3D.Vector3D(0, 0, 0);
            }

            global::SyneLin.OpenModel.Model.RebarGeneralType rebarType = openRebarGeneral.GetRebarGeneralType();
            // The type is assigned as is, without the case-by-case enum mapping used for the
            // attribute converters.
            smRebarGeneral.RebarGeneralType = rebarType;

            IRebarShape shape = null;
            // The shape is assigned even when conversion or the cast yields null, which clears any
            // existing RebarShape.
            shape = this.ConvertChild(creator, openRebarGeneral, "RebarShape", openRebarGeneral.GetRebarShape(), openModel, refMap, messages) as IRebarShape;
            smRebarGeneral.RebarShape = shape;

            object rebar = this.ConvertChild(creator, openRebarGeneral, "RebarPattern", openRebarGeneral.GetRebarPattern(), openModel, refMap, messages);
            IModelItem rebarPattern = rebar as IModelItem;
            // Unlike the shape, the pattern and the cross-section below are assigned only when the
            // converted child is an IModelItem. A failed conversion therefore keeps the target's
            // previous value.
            if (rebarPattern != null)
            {
                smRebarGeneral.RebarPattern = rebarPattern;
            }

            object crossSection = this.ConvertChild(creator, openRebarGeneral, "CrossSection", openRebarGeneral.GetCrossSection(), openModel, refMap, messages);
            IModelItem css = crossSection as IModelItem;
            if (css != null)
            {
                smRebarGeneral.CrossSection = css;
            }

            return true;
        }
    }
}
