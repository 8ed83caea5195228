/*
 * Converts structural-model objects into their OpenModel counterparts using two tables of handlers
 * keyed by type. The constructor registers one creator, which picks which empty OpenModel
 * cross-section object to build. It also registers converters that fill an already built target
 * from its source object. UserCreator and UserConversion find a handler by exact runtime type;
 * conversion tries the source type first, then the target type, then a fallback for cross-section
 * subclasses. Converters resolve references to other items by calling back into the
 * OpenModelCreator with the shared refMap, so nested geometry, materials and members go through
 * the same pipeline.
 */
namespace StructuralModelTools.Creator
{
    using System;
    using System.Collections.Generic;
    using CI.Common;
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Prestress;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.CrossSection;
    using SyneLin.OpenModel.Geometry2D;
    using SyneLin.OpenModel.Geometry3D;
    using SyneLin.OpenModel.Loading;
    using SyneLin.OpenModel.Model;
    using PrideZa.Diagnostics;
    using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

    internal partial class OpenModelObjectsFactory
    {
        /// <summary>
        /// Receives the warnings written when no handler matches a type; in those cases the public
        /// methods return false or null.
        /// </summary>
        private readonly IIdeaLogger ideaLogger;
        /// <summary>
        /// Converters keyed by exact runtime type, so a subclass of a registered type does not
        /// match here; that is why UserConversion adds a separate base-type check for
        /// cross-sections. Several keys may share one handler.
        /// </summary>
        private IDictionary<Type, UserConversionFunc> userConversions;
        /// <summary>
        /// Creators keyed by exact source type; only the cross-section type is registered, so
        /// UserCreator returns null for every other type.
        /// </summary>
        private IDictionary<Type, UserCreatorFunc> userCreators;

        internal OpenModelObjectsFactory()
        {
            this.ideaLogger = IdeaLogger.CreateLogger("OpenModelObjectsFactory");
            this.userCreators = new Dictionary<Type, UserCreatorFunc>();
            // The creator decides between a component-based and a parameter-based section;
            // ConvertCss later branches on which of the two it produced.
            this.userCreators.Add(typeof(CrossSection), this.CreateCrossSection);
            this.userConversions = new Dictionary<Type, UserConversionFunc>();
            this.userConversions.Add(typeof(CI.Geometry2D.Polygon2D), this.ConvertPolygon2D);
            this.userConversions.Add(typeof(CI.Geometry2D.IdaComPoint2D), this.ConvertIdaComPoint2D);
            this.userConversions.Add(typeof(CI.Geometry2D.IdaComPoint3D), this.ConvertIdaComPoint3D);
            this.userConversions.Add(typeof(CI.Geometry2D.IdaComVector2D), this.ConvertIdaComVector2D);
            this.userConversions.Add(typeof(CI.Geometry3D.ArcSegment3D), this.ConvertArcSegment3D);
            // Both reinforced section kinds go to the same handler, which reads either one through
            // the shared IReinforcedSection interface.
            this.userConversions.Add(typeof(GALVENO.Services.Concrete.ReinforcedSection.ReinfSection), this.ConvertReinforcedCrossSection);
            this.userConversions.Add(typeof(GALVENO.Services.Concrete.ReinforcedSection.TaperedReinfSection), this.ConvertReinforcedCrossSection);
            this.userConversions.Add(typeof(CrossSection), this.ConvertCss);
            this.userConversions.Add(typeof(GALVENO.StructModel.Loading.StrainLoadOnLine), this.ConvertStrainLoadOnLine);
            this.userConversions.Add(typeof(GALVENO.StructModel.Loading.LoadOnLine), this.ConvertLoadOnLine);
            this.userConversions.Add(typeof(GALVENO.StructModel.Loading.PointLoadOnLine), this.ConvertPointLoadOnLine);
            this.userConversions.Add(typeof(GALVENO.StructModel.Structure.ConnectionPoint), this.ConvertConnectionPoint);
            this.userConversions.Add(typeof(ComponentsCreepCoefficientAttribute), this.ConvertComponentsCreepCoefficientAttribute);
            this.userConversions.Add(typeof(ComponentsThermalAttribute), this.ConvertComponentsThermalAttribute);
            // Unlike the other keys, these two are OpenModel target types; the second lookup in
            // UserConversion, which uses ooObj's type, matches them.
            this.userConversions.Add(typeof(SyneLin.OpenModel.Model.BondedTendon), this.ConvertBondedTendon);
            this.userConversions.Add(typeof(SyneLin.OpenModel.Model.PretensionedTendonGroup), this.ConvertPretensionedTendon);
        }

        /// <summary>
        /// Fills an existing target ooObj from the source smObj; refMap is passed on to the creator
        /// for resolving references, and true means the pair was handled.
        /// </summary>
        private delegate bool UserConversionFunc(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap);

        /// <summary>
        /// Returns a new, empty OpenModel object chosen for smObj; CssAsGeneral forces the general
        /// component form for cross-sections.
        /// </summary>
        private delegate object UserCreatorFunc(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap, bool CssAsGeneral);

        /// <summary>
        /// Returns the matched handler's result, true after the cross-section fallback, or false
        /// with a warning when nothing matched.
        /// </summary>
        internal bool UserConversion(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            Type type = smObj?.GetType();
            Type oOtype = ooObj?.GetType();

            UserConversionFunc func;
            // First lookup: exact type of the source object.
            if (userConversions.TryGetValue(type, out func))
            {
                return func(creator, ooObj, smObj, openModel, refMap);
            }

            // Second lookup: exact type of the target object, which is how the tendon handlers are
            // reached.
            if (userConversions.TryGetValue(oOtype, out func))
            {
                return func(creator, ooObj, smObj, openModel, refMap);
            }

            // Fallback for cross-section subclasses one or two levels below CrossSection, which
            // the exact-type lookups miss. For example, a type deriving from a CrossSection
            // subclass matches through BaseType.BaseType; a subclass three levels down falls
            // through to the final warning.
            if (type?.BaseType == typeof(CrossSection) || type?.BaseType?.BaseType == typeof(CrossSection))
            {
                // Attributes are converted only when the section itself converted; a failure is
                // logged, but the method still returns true for this branch.
                if (UserConvertCrossSection(creator, ooObj, smObj, openModel, refMap))
                {
                    this.ConvertAttributesSerializer(creator, ooObj, smObj, openModel, refMap);
                }
                else
                {
                    this.ideaLogger.Warning($"No creator for a CrossSection type CrossSectionType.User" + smObj.GetType());
                }

                return true;
            }

            // Reached when neither lookup nor the cross-section fallback matched; false tells the
            // caller that no handler applied.
            this.ideaLogger.Warning($"No creator for a type {ooObj?.GetType()} for StructuralModel object {smObj?.GetType()}.");
            return false;
        }

        /// <summary>
        /// Only the source type is consulted here, unlike UserConversion; with no match it logs a
        /// warning and returns null.
        /// </summary>
        internal object UserCreator(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap, bool CssAsGeneral)
        {
            Type type = smObj?.GetType();
            UserCreatorFunc func;
            if (userCreators.TryGetValue(type, out func))
            {
                return func(creator, ooObj, smObj, openModel, refMap, CssAsGeneral);
            }

            this.ideaLogger.Warning($"No user creator for a type {type}. ");
            return null;
        }

        /// <summary>
        /// Picks the target shape. Custom, reinforced and surface-element sections, or any section
        /// when CssAsGeneral is set, become a CrossSectionComponent; all other section types become
        /// a CrossSectionParameter. The returned object is empty, and ConvertCss fills it later.
        /// </summary>
        private object CreateCrossSection(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap, bool CssAsGeneral)
        {
            CrossSection cs = smObj as CrossSection;
            if (cs.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CustomCrossSection || cs.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ReinforcedCrossSection || cs.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.SurfaceElement || CssAsGeneral)
            {
                return new SyneLin.OpenModel.CrossSection.CrossSectionComponent();
            }
            else
            {
                return new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            }
        }

        /// <summary>
        /// Appends one OpenModel point per source vertex, copying X and Y; points already in the
        /// target are kept, and an empty source adds nothing. Returns true also when either cast
        /// fails, leaving the target unchanged.
        /// </summary>
        private bool ConvertPolygon2D(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            SyneLin.OpenModel.Geometry2D.Polygon2D p = ooObj as SyneLin.OpenModel.Geometry2D.Polygon2D;
            CI.Geometry2D.Polygon2D point = smObj as CI.Geometry2D.Polygon2D;
            if (point == null || p == null)
            {
                return true;
            }

            foreach (var point1 in point)
            {
                SyneLin.OpenModel.Geometry2D.Point2D ida = new SyneLin.OpenModel.Geometry2D.Point2D();
                ida.X = point1.X;
                ida.Y = point1.Y;
                p.Points.Add(ida);
            }

            return true;
        }

        /// <summary>
        /// Copies Id and Name and resolves the reference element through the creator. It then
        /// flattens every bar of every bar group into one ReinforcedBars list and converts each
        /// stirrup. Returns true without changes when either object has another type.
        /// </summary>
        private bool ConvertReinforcedCrossSection(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            SyneLin.OpenModel.CrossSection.ReinforcedCrossSection newRcs = ooObj as SyneLin.OpenModel.CrossSection.ReinforcedCrossSection;
            IReinforcedSection oldRcs = smObj as IReinforcedSection;
            if (oldRcs == null || newRcs == null)
            {
                return true;
            }

            newRcs.Id = oldRcs.Id;
            newRcs.Name = oldRcs.Name;

            // The creator returns the converted counterpart of the referenced entity; the as cast
            // yields null when that result is not an OpenElementId.
            object refembr = creator.CreateSMObjectById(oldRcs.IdEntityRef, refMap, false);
            newRcs.ReferenceElement = new SyneLin.OpenModel.ReferenceElement(refembr as OpenElementId);

            // Bar groups are flattened: bars lose their grouping and end up in one list, group by
            // group in enumeration order.
            foreach (IReinfBarsGroupBase reinfBarsGroupBase in oldRcs.GetReinfBars())
            {
                foreach (IReinfBarBase reinfBar in reinfBarsGroupBase.GetReinfBars())
                {
                    var point2 = new SyneLin.OpenModel.Geometry2D.Point2D();
                    SyneLin.OpenModel.CrossSection.ReinforcedBar bar = new SyneLin.OpenModel.CrossSection.ReinforcedBar();
                    point2.X = reinfBar.Position.X;
                    point2.Y = reinfBar.Position.Y;
                    bar.Location = point2;
                    bar.Diameter = reinfBar.Diameter;
                    // Each bar's steel grade is resolved through the creator and stored as a
                    // reference, in the same way as the section's reference element.
                    bar.CrossSectionComponent = new SyneLin.OpenModel.ReferenceElement(creator.CreateSMObjectById(reinfBar.SteelGradeIdRef, refMap, false) as OpenElementId);
                    newRcs.ReinforcedBars.Add(bar);
                }
            }

            // This single CssShearReinf instance turns each stirrup into a 2D polyline, which the
            // creator then converts like any other geometry.
            CssShearReinf shearReinf = new CssShearReinf();
            foreach (IOneStirrup stirrups in oldRcs.ReinfShearing.GetStirrups())
            {
                SyneLin.OpenModel.CrossSection.Stirrup newStirrups = new SyneLin.OpenModel.CrossSection.Stirrup();
                var stirrup = shearReinf.GetStirrupAsPolyline2D(stirrups, true);
                // The converted polyline is cast with as, so a creator result of another type
                // leaves Path2D null.
                SyneLin.OpenModel.Geometry2D.PolyLine2D polys2D = creator.CreateSMObjectById(stirrup, refMap, false) as SyneLin.OpenModel.Geometry2D.PolyLine2D;
                newStirrups.Path2D = polys2D;
                newStirrups.Diameter = stirrups.Diameter;
                newStirrups.CrossSectionComponent = new SyneLin.OpenModel.ReferenceElement(creator.CreateSMObjectById(stirrups.SteelGradeIdRef, refMap, false) as OpenElementId);
                // Area of a round bar, π·d²/4; a diameter of 0.02 gives about 0.000314.
                newStirrups.Area = Math.PI * stirrups.Diameter * stirrups.Diameter / 4.0;
                newStirrups.DiameterOfMandrel = stirrups.DiameterOfMandrel;
                newStirrups.Step = stirrups.Step;
                newStirrups.Count = stirrups.Count;
                newStirrups.ManualSpacento3m = stirrups.ManualSpacentoFor3m;
                // With the flag set, Distance is ten diameters but at least 0.07. A diameter of
                // 0.012 gives 0.12; a diameter of 0.005 gives 0.05, which is raised to 0.07.
                // Without the flag Distance is 0.
                if (newStirrups.ManualSpacento3m)
                {
                    newStirrups.Distance = stirrups.Diameter * 10 > 0.07 ? stirrups.Diameter * 10 : 0.07;
                }
                else
                {
                    newStirrups.Distance = 0;
                }

                newRcs.Stirrups.Add(newStirrups);
            }

            return true;
        }

        /// <summary>
        /// Dispatches on which target CreateCrossSection built. Component sections go to
        /// ConvertCssComponents; parameter sections go to UserConvertCrossSection and then to
        /// attribute conversion. Any other target logs a warning and returns false.
        /// </summary>
        private bool ConvertCss(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            if (ooObj is SyneLin.OpenModel.CrossSection.CrossSectionComponent)
            {
                return this.ConvertCssComponents(creator, ooObj, smObj, openModel, refMap);
            }

            if (ooObj is SyneLin.OpenModel.CrossSection.CrossSectionParameter)
            {
                if (UserConvertCrossSection(creator, ooObj, smObj, openModel, refMap))
                {
                    this.ConvertAttributesSerializer(creator, ooObj, smObj, openModel, refMap);
                }
                else
                {
                    this.ideaLogger.Warning("No user creator for a type " + smObj.GetType() + ".");
                }

                return true;
            }

            this.ideaLogger.Warning("No user creator for a type " + smObj.GetType());
            return false;
        }

        /// <summary>
        /// Copies Id and Name, converts each source component through the creator and appends it,
        /// and then converts attributes, so attribute records are added after the components.
        /// </summary>
        private bool ConvertCssComponents(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            GALVENO.StructModel.Libraries.CrossSection.CrossSection ds = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;

            SyneLin.OpenModel.CrossSection.CrossSectionComponent oa = ooObj as SyneLin.OpenModel.CrossSection.CrossSectionComponent;

            if (ds == null || oa == null)
            {
                return true;
            }

            oa.Id = ds.Id;
            oa.Name = ds.Name;

            foreach (ICssComponent item in ds.Components)
            {
                // The result is cast directly rather than with as, so a non-null creator result of
                // another type throws InvalidCastException.
                SyneLin.OpenModel.CrossSection.CssComponent result = (SyneLin.OpenModel.CrossSection.CssComponent)creator.CreateSMObjectById(item, refMap, false);
                oa.Components.Add(result);
            }

            this.ConvertAttributesSerializer(creator, ooObj, smObj, openModel, refMap);

            return true;
        }

        /// <summary>
        /// Copies X and Y onto the OpenModel point; returns true with nothing copied when the
        /// target is not a Point2D.
        /// </summary>
        private bool ConvertIdaComPoint2D(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            CI.Geometry2D.IdaComPoint2D om = (CI.Geometry2D.IdaComPoint2D)smObj;
            SyneLin.OpenModel.Geometry2D.Point2D p = ooObj as SyneLin.OpenModel.Geometry2D.Point2D;
            if (p == null)
            {
                return true;
            }

            p.X = om.X;
            p.Y = om.Y;
            return true;
        }

        /// <summary>
        /// Same as the 2D case, with Z copied as well.
        /// </summary>
        private bool ConvertIdaComPoint3D(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            CI.Geometry2D.IdaComPoint3D om = (CI.Geometry2D.IdaComPoint3D)smObj;
            SyneLin.OpenModel.Geometry3D.Point3D p = ooObj as SyneLin.OpenModel.Geometry3D.Point3D;
            if (p == null)
            {
                return true;
            }

            p.X = om.X;
            p.Y = om.Y;
            p.Z = om.Z;
            return true;
        }

        /// <summary>
        /// Links the load to its member through the creator's result for IdEntityRef. It then
        /// copies the components EpsX, PhiX, PhiY, PhiZ, GammaXY and GammaXZ at start and end into
        /// two impulse values, plus StartAtX and StopAtX.
        /// </summary>
        private bool ConvertStrainLoadOnLine(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            GALVENO.StructModel.Loading.StrainLoadOnLine om = smObj as GALVENO.StructModel.Loading.StrainLoadOnLine;
            SyneLin.OpenModel.Loading.StrainLoadOnLine p = ooObj as SyneLin.OpenModel.Loading.StrainLoadOnLine;
            if (om == null || p == null)
            {
                return true;
            }

            var member1d = creator.CreateSMObjectById(om.IdEntityRef, refMap, false);
            p.ReferenceElement = new SyneLin.OpenModel.ReferenceElement(member1d as OpenElementId);
            p.Id = om.Id;

            SyneLin.OpenModel.Loading.StrainImpulse iStart = default(SyneLin.OpenModel.Loading.StrainImpulse);
            GALVENO.StructModel.Loading.StrainImpulse strStart = om.ValueStart;
            iStart.EpsX = strStart.EpsX;
            iStart.PhiX = om.ValueStart.PhiX;
            iStart.PhiY = om.ValueStart.PhiY;
            iStart.PhiZ = om.ValueStart.PhiZ;
            iStart.GammaXY = om.ValueStart.GammaXY;
            iStart.GammaXZ = om.ValueStart.GammaXZ;
            p.ValueImpulseStart = iStart;

            SyneLin.OpenModel.Loading.StrainImpulse iEnd = default(SyneLin.OpenModel.Loading.StrainImpulse);
            iEnd.EpsX = om.ValueEnd.EpsX;
            iEnd.PhiX = om.ValueEnd.PhiX;
            iEnd.PhiY = om.ValueEnd.PhiY;
            iEnd.PhiZ = om.ValueEnd.PhiZ;
            iEnd.GammaXY = om.ValueEnd.GammaXY;
            iEnd.GammaXZ = om.ValueEnd.GammaXZ;
            p.ValueImpulseEnd = iEnd;

            p.StartAtX = om.StartAtX;
            p.StopAtX = om.StopAtX;

            return true;
        }

        /// <summary>
        /// Unlike the strain load, the member reference here is resolved from the load's
        /// GetPolyLine result rather than from an id reference.
        /// </summary>
        private bool ConvertLoadOnLine(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            GALVENO.StructModel.Loading.LoadOnLine om = smObj as GALVENO.StructModel.Loading.LoadOnLine;
            SyneLin.OpenModel.Loading.LoadOnLine p = ooObj as SyneLin.OpenModel.Loading.LoadOnLine;
            if (om == null || p == null)
            {
                return true;
            }

            p.Id = om.Id;

            var member1d = creator.CreateSMObjectById(om.GetPolyLine(), refMap, false);
            p.ReferenceElement = new SyneLin.OpenModel.ReferenceElement(member1d as OpenElementId);
            p.AssignmentToLocalAxes = om.AssignmentToLocalAxes;

            // Position is used as a pair: its X becomes both StartAtX and StartPosition, and its Y
            // becomes StopAtX. For Position (1.5, 4.0) the load runs from 1.5 to 4.0.
            p.StartAtX = om.Position.X;
            p.StopAtX = om.Position.Y;
            p.StartPosition = om.Position.X;
            p.Distance = om.Distance;
            p.SequenceType = om.SequenceType;

            // Start and end values are copied component by component into new LoadImpulse objects.
            p.ValueImpulseStart = new SyneLin.OpenModel.Loading.LoadImpulse() { X = om.ValueStart.X, Y = om.ValueStart.Y, Z = om.ValueStart.Z };
            p.ValueImpulseEnd = new SyneLin.OpenModel.Loading.LoadImpulse() { X = om.ValueEnd.X, Y = om.ValueEnd.Y, Z = om.ValueEnd.Z };
            p.LoadProjection = om.Projection;
            return true;
        }

        /// <summary>
        /// Resolves the member from the load's polyline as the line load does. It then copies
        /// direction, local-axes assignment and impulse values one to one; only Position.X is used,
        /// as X.
        /// </summary>
        private bool ConvertPointLoadOnLine(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            GALVENO.StructModel.Loading.PointLoadOnLine om = smObj as GALVENO.StructModel.Loading.PointLoadOnLine;
            SyneLin.OpenModel.Loading.PointLoadOnLine p = ooObj as SyneLin.OpenModel.Loading.PointLoadOnLine;
            if (om == null || p == null)
            {
                return true;
            }

            p.Id = om.Id;
            p.Direction = om.Direction;
            var member1d = creator.CreateSMObjectById(om.GetPolyLine(), refMap, false);
            p.ReferenceElement = new SyneLin.OpenModel.ReferenceElement(member1d as OpenElementId);
            p.AssignmentToLocalAxes = om.AssignmentToLocalAxes;
            p.X = om.Position.X;
            p.EImpulse = om.EImpulse;
            p.ESop = om.ESop;
            p.EImpulseLocal = om.EImpulseLocal;
            p.FImpulseLocal = om.FImpulseLocal;
            p.ImpulseX = om.ImpulseX;

            return true;
        }

        /// <summary>
        /// Resolves the global node through the creator, then builds one ConnectedMember per source
        /// member with its member reference and area. The source's ConnectionType value is stored
        /// in CenterOfGravity.
        /// </summary>
        private bool ConvertConnectionPoint(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            GALVENO.StructModel.Structure.ConnectionPoint om = smObj as GALVENO.StructModel.Structure.ConnectionPoint;
            SyneLin.OpenModel.Connection.ConnectionPoint p = ooObj as SyneLin.OpenModel.Connection.ConnectionPoint;
            if (om == null || p == null)
            {
                return true;
            }

            var member1d = creator.CreateSMObjectById(om.Globalnode, refMap, false);
            p.Globalnode = new SyneLin.OpenModel.ReferenceElement(member1d as OpenElementId);

            foreach (IConnectedMember connmem in om.ConnectedMembers)
            {
                SyneLin.OpenModel.Connection.ConnectedMember newconnmem = new SyneLin.OpenModel.Connection.ConnectedMember();
                var member1dmodel = creator.CreateSMObjectById(connmem.IdEntityRef, refMap, false);
                newconnmem.IdEntityRef = new SyneLin.OpenModel.ReferenceElement(member1dmodel as OpenElementId);
                newconnmem.Area = connmem.Area;
                newconnmem.CenterOfGravity = connmem.ConnectionType;
                p.ConnectedMembers.Add(newconnmem);
            }

            return true;
        }

        /// <summary>
        /// Copies X and Y onto the OpenModel vector; returns true with nothing copied when the
        /// target is not a Vector2D.
        /// </summary>
        private bool ConvertIdaComVector2D(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            CI.Geometry2D.IdaComVector2D om = (CI.Geometry2D.IdaComVector2D)smObj;
            SyneLin.OpenModel.Geometry2D.Vector2D p = ooObj as SyneLin.OpenModel.Geometry2D.Vector2D;
            if (p == null)
            {
                return true;
            }

            p.X = om.X;
            p.Y = om.Y;
            return true;
        }

        /// <summary>
        /// Builds one data record per dictionary entry and appends it to ComponentCoefficientList
        /// in enumeration order. The component geometry is converted by the creator and kept only
        /// if it comes back as a Polygon2D; otherwise it is null.
        /// </summary>
        private bool ConvertComponentsCreepCoefficientAttribute(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            ComponentsCreepCoefficientAttribute om = smObj as ComponentsCreepCoefficientAttribute;
            SyneLin.OpenModel.CrossSection.CrossSectionCreepCoefficientAttribute p = ooObj as SyneLin.OpenModel.CrossSection.CrossSectionCreepCoefficientAttribute;
            if (om == null || p == null)
            {
                return true;
            }

            IDictionary<int, IComponentCreepCoefficientDataItem> dict = om.DataByComponents;
            foreach (KeyValuePair<int, IComponentCreepCoefficientDataItem> kvp in dict)
            {
                var data = new CrossSectionCreepCoefficientData();
                data.Origin = kvp.Value.InputType;
                data.CreepLowerCoeff = kvp.Value.CreepCoeffLowerLimit;
                data.CreepUpperCoeff = kvp.Value.CreepCoeffUpperLimit;
                var member1dmodel = creator.CreateSMObjectById(kvp.Value.ComponentGeometry, refMap, false);
                data.ComponentGeometry = member1dmodel as SyneLin.OpenModel.Geometry2D.Polygon2D;
                var list = p.ComponentCoefficientList;
                list.Add(data);
            }

            return true;
        }

        /// <summary>
        /// Follows the same pattern as the creep attribute, with one record per entry holding the
        /// input origin and the conductivity limit; no geometry is converted here.
        /// </summary>
        private bool ConvertComponentsThermalAttribute(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            ComponentsThermalAttribute om = smObj as ComponentsThermalAttribute;
            SyneLin.OpenModel.CrossSection.CrossSectionThermalAttribute p = ooObj as SyneLin.OpenModel.CrossSection.CrossSectionThermalAttribute;
            if (om == null || p == null)
            {
                return true;
            }

            IDictionary<int, IComponentThermalDataItem> dict = om.DataByComponents;
            foreach (KeyValuePair<int, IComponentThermalDataItem> kvp in dict)
            {
                CrossSectionComponentThermalData atr = new CrossSectionComponentThermalData();
                CrossSectionComponentThermalData data = atr;
                data.Origin = kvp.Value.InputType;
                data.ThermalConductivityLimit = kvp.Value.ThermalConductivityLimit;
                var list = p.ListComponentThermalData;
                list.Add(data);
            }

            return true;
        }

        /// <summary>
        /// Converts each attribute of a cross-section through the creator. Creep and thermal
        /// results are pointed back at the section and added to the model's Sections list; other
        /// kinds and null results are not added. Each call shown here comes after the section
        /// itself has been filled.
        /// </summary>
        private bool ConvertAttributesSerializer(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            CrossSection om = smObj as CrossSection;

            // A section without attributes adds nothing to the model.
            if (om.Attributes.Count == 0)
            {
                return true;
            }

            object referencedObj = ooObj;
            if (ooObj is SyneLin.OpenModel.CrossSection.CrossSectionComponent)
            {
                referencedObj = ooObj as SyneLin.OpenModel.CrossSection.CrossSectionComponent;
            }
            else if (ooObj is SyneLin.OpenModel.CrossSection.CrossSectionParameter)
            {
                referencedObj = ooObj as SyneLin.OpenModel.CrossSection.CrossSectionParameter;
            }

            foreach (object attribute in om.Attributes)
            {
                var ooAttribute = creator.CreateSMObjectById(attribute, refMap, false);
                if (ooAttribute != null)
                {
                    if (ooAttribute is CrossSectionCreepCoefficientAttribute)
                    {
                        var aTrib = (CrossSectionCreepCoefficientAttribute)ooAttribute;
                        // RefObjectId ties the attribute to its section; the as cast gives null if
                        // the section object is not an OpenElementId.
                        aTrib.RefObjectId = new SyneLin.OpenModel.ReferenceElement(referencedObj as OpenElementId);
                        // Attributes become separate entries in the model's Sections list rather
                        // than being nested inside the section.
                        openModel.Sections.Add(aTrib);
                    }

                    if (ooAttribute is CrossSectionThermalAttribute)
                    {
                        var atTrib = (CrossSectionThermalAttribute)ooAttribute;
                        atTrib.RefObjectId = new SyneLin.OpenModel.ReferenceElement(referencedObj as OpenElementId);
                        openModel.Sections.Add(atTrib);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies Id and SerialIndex, the latter cast to int, and resolves the cross-section
        /// reference. It then samples the tendon into a 3D polygon.
        /// </summary>
        private bool ConvertBondedTendon(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            IBondedTendon om = smObj as IBondedTendon;
            SyneLin.OpenModel.Model.BondedTendon p = ooObj as SyneLin.OpenModel.Model.BondedTendon;
            if (om == null || p == null)
            {
                return true;
            }

            p.Id = om.Id;
            p.SerialIndex = (int)om.SerialIndex;
            var member1dmodel = creator.CreateSMObjectById(om.CsId, refMap, false);
            p.CsId = new SyneLin.OpenModel.ReferenceElement(member1dmodel as OpenElementId);

            // Passes π/36 radians, which is 5 degrees, to GetTendonAsPoly; each returned point's
            // coordinates are then copied, in order, into a new OpenModel point.
            var points3D = om.GetTendonAsPoly(Math.PI / 36.0);
            var poly = new SyneLin.OpenModel.Geometry3D.Polygon3D();
            SyneLin.OpenModel.Geometry3D.Point3D omPoint = null;
            foreach (var point in points3D)
            {
                omPoint = new SyneLin.OpenModel.Geometry3D.Point3D();
                omPoint.X = point.Point.X;
                omPoint.Y = point.Point.Y;
                omPoint.Z = point.Point.Z;
                poly.Points.Add(omPoint);
            }

            // The new polygon replaces whatever Points3D the target held before.
            p.Points3D = poly;

            return true;
        }

        /// <summary>
        /// Repeats the bonded-tendon conversion for each group item. Every item gets its own Id,
        /// serial index, cross-section reference and 5-degree polygon, and is appended to Items; an
        /// empty group adds nothing.
        /// </summary>
        private bool ConvertPretensionedTendon(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
        {
            IPretensionedTendonGroup om = smObj as IPretensionedTendonGroup;
            SyneLin.OpenModel.Model.PretensionedTendonGroup p = ooObj as SyneLin.OpenModel.Model.PretensionedTendonGroup;
            if (om == null || p == null)
            {
                return true;
            }

            SyneLin.OpenModel.Model.PretensionedTendonGroupItem groupItem = null;
            foreach (var item in om.Items)
            {
                groupItem = new SyneLin.OpenModel.Model.PretensionedTendonGroupItem();
                groupItem.Id = item.Id;
                groupItem.SerialIndex = (int)item.SerialIndex;
                var member1dmodel = creator.CreateSMObjectById(item.CsId, refMap, false);
                groupItem.CsId = new SyneLin.OpenModel.ReferenceElement(member1dmodel as OpenElementId);
                var points3D = item.GetTendonAsPoly(Math.PI / 36.0);
                SyneLin.OpenModel.Geometry3D.Polygon3D poly = new SyneLin.OpenModel.Geometry3D.Polygon3D();
                SyneLin.OpenModel.Geometry3D.Point3D omPoint = null;
                foreach (var point in points3D)
                {
                    omPoint = new SyneLin.OpenModel.Geometry3D.Point3D();
                    omPoint.X = point.Point.X;
                    omPoint.Y = point.Point.Y;
                    omPoint.Z = point.Point.Z;
                    poly.Points.Add(omPoint);
                }

                groupItem.Points3D = poly;
                p.Items.Add(groupItem);
            }

            return true;
        }
    }
}
