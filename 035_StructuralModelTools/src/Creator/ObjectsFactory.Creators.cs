/*
 * Converts open-model objects into structural-model objects using two kinds of callbacks. Creator
 * callbacks produce an empty target object, or look an existing one up, for a given source object.
 * Conversion callbacks then fill an existing target from its source. UserCreator, UserConversion
 * and CheckData choose a delegate by the source's exact runtime type from dictionaries the factory
 * holds. Conversions recurse through creator.CreateObject for child objects such as points,
 * segments, connection points and members, passing the same open model, reference map and message
 * list down every level. Material creators fetch grades from the material manager and add an error
 * message when the lookup finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.AssemblyGrade;
using GALVENO.StructModel.Libraries.CrossSection.Section;
using GALVENO.StructModel.Libraries.CrossSection.Section.ConcreteSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.StructuralElements.Libraries.AssemblyGrade;
using SyneLin.OpenModel;
using MprlService;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.CrossSection.Surface;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Results;
using Point2D = SyneLin.OpenModel.Geometry2D.Point2D;
using CI.StructuralElements;
using LineSegment2D = CI.Geometry2D.LineSegment2D;
using Polygon2D = CI.Geometry2D.Polygon2D;
using PolyLine2D = CI.Geometry2D.PolyLine2D;
using Segment2D = CI.Geometry2D.Segment2D;
using CI.ProjectData;
using CI.ProjectData.Code;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
   public partial class ObjectsFactory
        {
        


        #region private method

            /// <summary>
            /// Fills an existing structural-model sub-structure from an open-model one: it copies
            /// the id and name, then the connection points, bearing design members and connected
            /// design members. It returns true in every path, including when either argument is not
            /// a sub-structure, in which case nothing is changed.
            /// </summary>
            private bool ConvertSubStructure(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var smSubStructure = smObj as GALVENO.StructModel.Structure.SubStructure;
                if (smSubStructure != null)
                {
                    var openSubStructure = openObj as SyneLin.OpenModel.Model.SubStructure;
                    if (openSubStructure != null)
                    {
                        smSubStructure.Id = openSubStructure.Id;
                        smSubStructure.Name = (openSubStructure.Name);
                        // Emptying the collection first makes a repeated conversion onto the same
                        // target rebuild the connection points rather than add them again under
                        // ids that are already present.
                        smSubStructure.CssCalculation.ConnectionPoints.Clear();
                        foreach (var referenceElement in openSubStructure.CssCalculation.ConnectionPoints)
                        {
                            // Each entry is a reference, so the actual object is first resolved
                            // from the open model and then converted as a child, with the
                            // reference element passed along.
                            var openObject = openModel.FindObject(referenceElement);
                            var connectionPoint =
                                this.ConvertChild(creator, openObject,
                                    Singletons.ParameterIdFactory.ReadEncodedString(46047), referenceElement,
                                    openModel, refMap, messages) as GALVENO.StructModel.Structure.ConnectionPoint;
                            if (smSubStructure.CssCalculation == null)
                            {
                                ideaLogger.LogWarning(Singletons.ParameterIdFactory.ReadEncodedString(46078), null);
                                smSubStructure.CssCalculation = new CssCalculation();
                            }

                            // Connection points are keyed by their own id, so lookups later in
                            // this method and elsewhere use the same id the point carries.
                            smSubStructure.CssCalculation.ConnectionPoints.Add(connectionPoint.Id, connectionPoint);
                        }

                        // These three collections are emptied together so no design member,
                        // connected member or per-member result from an earlier conversion
                        // survives the rebuild.
                        smSubStructure.CalculationResult.DesignMembersConnPart.Clear();
                        smSubStructure.CssCalculation.DesignMembers.Clear();
                        smSubStructure.CssCalculation.ConnectedDesignMembers.Clear();
                        foreach (var openMember in openSubStructure.CssCalculation.DesignMembers)
                        {
                            // The created wrapper takes the id of the design member it wraps, so
                            // the wrapper's Id and its dictionary key are the same value; it is
                            // marked Bearing because it comes from the DesignMembers list.
                            var designMember = (GALVENO.StructModel.Structure.DesignMemberInSubStructure)
                                creator.CreateObject(openMember, openModel, true, refMap, messages);
                            designMember.Id = designMember.DesignMember.Id;
                            designMember.AssemblyType = ConnectedMemberType.Bearing;
                            smSubStructure.CssCalculation.DesignMembers.Add(designMember.DesignMember.Id, designMember);

                            // At every connection point that touches this member, this member is
                            // set to Bearing and every other member at that point to Connected.
                            // Because the outer loop runs in order, the last design member
                            // processed wins. Example: members 3 and 7 both meet at point P.
                            // Processing 3 leaves 3 Bearing and 7 Connected, then processing 7
                            // leaves 7 Bearing and 3 Connected.
                            foreach (var connectionPoint in smSubStructure.CssCalculation.ConnectionPoints)
                            {
                                if (connectionPoint.ConnectedMembersMs.Any(x => x.Member.Id == designMember.DesignMember.Id))
                                {
                                    foreach (var cm in connectionPoint.ConnectedMembersMs)
                                    {
                                        if (designMember.DesignMember.Id == cm.Member.Id)
                                        {
                                            cm.MemberType = ConnectedMemberType.Bearing;
                                        }
                                        else
                                        {
                                            cm.MemberType = ConnectedMemberType.Connected;
                                        }
                                    }

                                    // The reference comparison keeps the same connection point
                                    // from being attached to a member twice.
                                    if (!designMember.ConnectionPoints.Any(x => x == connectionPoint))
                                    {
                                        designMember.AddConnectionPoint(connectionPoint);
                                    }
                                }
                            }
                        }

                        // Connected design members go into their own collection and are marked
                        // Connected. Unlike bearing members, they are not matched against
                        // connection points here, so the member types set in the loop above are
                        // left as they are.
                        foreach (var openMember in openSubStructure.CssCalculation.ConnectedDesignMembers)
                        {
                            var designMember = (GALVENO.StructModel.Structure.DesignMemberInSubStructure)
                                creator.CreateObject(openMember, openModel, true, refMap, messages);
                            designMember.Id = designMember.DesignMember.Id;
                            designMember.AssemblyType = ConnectedMemberType.Connected;
                            smSubStructure.CssCalculation.ConnectedDesignMembers.Add(designMember.DesignMember.Id, designMember);
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Finds a creator by the exact runtime type of openObj. Since the dictionary is keyed
            /// by Type, an entry registered for a base class does not match a derived object. It
            /// returns null when no creator is registered, and openObj must not be null because
            /// GetType is called on it.
            /// </summary>
            internal object UserCreator(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var type = openObj.GetType();
                UserCreatorFunc userCreator;
                return this.userCreators.TryGetValue(type, out userCreator)
                    ? userCreator(creator, openObj, openModel, refMap, messages)
                    : null;
            }

            /// <summary>
            /// Because of the short-circuit, the result is false when no conversion is registered
            /// for the exact type; otherwise it is whatever the registered delegate returns.
            /// </summary>
            internal bool UserConversion(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var type = openObj.GetType();
                UserConversionFunc userConversion;
                return this.userConversions.TryGetValue(type, out userConversion)
                       && userConversion(creator, openObj, smObj, openModel, refMap, messages);
            }

            /// <summary>
            /// A type with no registered check gives false, the same result as a check that ran and
            /// failed, so callers cannot tell the two cases apart from the return value.
            /// </summary>
            internal bool CheckData(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, OpenMessages messages)
            {
                var type = openObj.GetType();
                CheckDataFunc checkFunc;
                if (this.checkData.TryGetValue(type, out checkFunc))
                {
                    return checkFunc(creator, openObj, smObj, openModel, messages);
                }
                return false;
            }

            /// <summary>
            /// For a Point2D this returns a boxed default System.Windows.Point at (0,0). The source
            /// coordinates are not read here; any other input gives null.
            /// </summary>
            private object CreatorPoint(StructuralModelCreator creator, object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                return openObj is Point2D ? (object) new Point() : null;
            }

            /// <summary>
            /// Works like CreatorPoint: a Vector2D yields a zero System.Windows.Vector boxed as
            /// object, and any other input yields null.
            /// </summary>
            private object CreatorVector(StructuralModelCreator creator, object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                return openObj is SyneLin.OpenModel.Geometry2D.Vector2D ? (object) new Vector() : null;
            }

            /// <summary>
            /// Picks the target type for a 1D element from the name in its OpenModelClassAttribute,
            /// resolved through TypeResolver, and creates an instance of it with
            /// ObjectCreateResolver. It returns null when the input is not an Element1D or its type
            /// has no such attribute.
            /// </summary>
            private object CreatorElement1D(StructuralModelCreator creator, object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                if (!(openObj is SyneLin.OpenModel.Model.Element1D))
                {
                    return null;
                }
                {
                    var obj = openObj as SyneLin.OpenModel.Model.Element1D;
                    // Passing true makes an attribute declared on a base class count as well, and
                    // only the first one found is used.
                    var className = openObj.GetType().GetCustomAttributes(typeof(OpenModelClassAttribute), true)
                        .FirstOrDefault();
                    if (className == null)
                    {
                        return null;
                    }
                    var type = TypeResolver.GetType(((OpenModelClassAttribute) className).Name);
                    // When the two ends refer to different cross-sections, a different resolved
                    // type replaces the attribute's type. Example: begin id 1 and end id 2 differ,
                    // so the alternative type is used. Ids and type names that both match keep the
                    // attribute's type.
                    if (obj.CrossSectionBegin.Id != obj.CrossSectionEnd.Id ||
                        obj.CrossSectionBegin.TypeName != obj.CrossSectionEnd.TypeName)
                    {
                        type = TypeResolver.GetType(Singletons.ParameterIdFactory.ReadEncodedString(46149));
                    }
                    return ObjectCreateResolver.Create(type);
                }
            }

            /// <summary>
            /// Cross-section parameters are handed on to UserSectionCreator; every other input
            /// gives null.
            /// </summary>
            private object CreatorCrossSection(StructuralModelCreator creator, object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                return openObj is CrossSectionParameter ? this.UserSectionCreator(creator, openObj, openModel, refMap, messages) : null;
            }

            /// <summary>
            /// Steel material is not built from its data. When IsInterface() is true, an existing
            /// steel grade is looked up by name and id in the material manager. A failed lookup
            /// adds an error message and still returns null. Steel for which IsInterface() is false
            /// also returns null here.
            /// </summary>
            private object CreatorSteelMaterial(
                StructuralModelCreator creator,
                object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                if (openObj is MatSteel matSteel)
                {
                    if (matSteel.IsInterface())
                    {
                        var steelGrad = creator.DalManager.MaterialManager.FindSteelGrade(matSteel.Name,
                            matSteel.Id);
                        if (steelGrad == null)
                        {
                            messages.Add(MessageHelper.Create(
                                MessageNumber.ERR_CREATE_SMCLASS_FROM_OPENMODEL,
                                matSteel, Singletons.ParameterIdFactory.ReadEncodedString(18651),
                                string.Empty, null));
                        }

                        return steelGrad;
                    }
                }
                return null;
            }

            /// <summary>
            /// Follows the same pattern as the steel creator, but for concrete: an existing grade
            /// is found by name and id, and a missing one is reported in the messages and returned
            /// as null.
            /// </summary>
            private object CreatorConcreteMaterial(
                StructuralModelCreator creator,
                object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                if (openObj is MatConcrete matConcrete)
                {
                    if (matConcrete.IsInterface())
                    {
                        var concrGrad = creator.DalManager.MaterialManager.FindConcreteGrade(
                            (matConcrete.Name),
                            matConcrete.Id);
                        if (concrGrad == null)
                        {
                            messages.Add(MessageHelper.Create(
                                MessageNumber.ERR_CREATE_SMCLASS_FROM_OPENMODEL,
                                matConcrete, Singletons.ParameterIdFactory.ReadEncodedString(18651),
                                string.Empty, null));
                        }

                      
                        return concrGrad;
                    }
                }
                return null;
            }

            /// <summary>
            /// Follows the same pattern for reinforcement grades. The result is null when the input
            /// is not reinforcement, when IsInterface() is false, or when the lookup fails, and
            /// only the lookup failure adds a message.
            /// </summary>
            private object CreatorReinforcementMaterial(
                StructuralModelCreator creator,
                object openObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                if (openObj is MatReinforcement matReinf)
                {
                    if (matReinf.IsInterface())
                    {
                        var reinfGrad = creator.DalManager.MaterialManager.FindReinforcementGrade(
                            matReinf.Name,
                            matReinf.Id);

                        if (reinfGrad == null)
                        {
                            messages.Add(MessageHelper.Create(
                                MessageNumber.ERR_CREATE_SMCLASS_FROM_OPENMODEL,
                                matReinf, Singletons.ParameterIdFactory.ReadEncodedString(18651),
                                string.Empty, null));
                        }

                      
                        return reinfGrad;
                    }
                }
                return null;
            }


            /// <summary>
            /// Rebuilds a structural-model polyline from an open-model one: it sets the start
            /// point, then recreates the segments in source order. It returns true even when the
            /// types do not match, in which case the target is left unchanged.
            /// </summary>
            private bool ConvertPolyline2D(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var smPolyline = smObj as PolyLine2D;
                if (smPolyline != null)
                {
                    var openPolyline = openObj as SyneLin.OpenModel.Geometry2D.PolyLine2D;
                    if (openPolyline != null)
                    {
                        smPolyline.Tag = 0;
                        smPolyline.StartPoint = (Point) creator.CreateObject(openPolyline.StartPoint, openModel, false, refMap, messages);
                        // Clearing the segments before the loop means a second conversion into the
                        // same polyline replaces them rather than appending to them.
                        smPolyline.Segment2Ds.Clear();
                        foreach (var openSegment in openPolyline.Segments)
                        {
                            // Each segment is created through the general creator, so its concrete
                            // kind, and the conversion of its own points, is decided by the
                            // callbacks registered for that segment's type.
                            var segment2d = creator.CreateObject(openSegment, openModel, false, refMap, messages) as Segment2D;
                            smPolyline.Segment2Ds.Add(segment2d);
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Replaces the polygon's points with newly created points in the same order as the
            /// source. The cast to Point unboxes the value the creator returns.
            /// </summary>
            private bool ConvertPolygon2D(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var smPolygon = smObj as Polygon2D;
                if (smPolygon != null)
                {
                    var openPolygon = openObj as SyneLin.OpenModel.Geometry2D.Polygon2D;
                    if (openPolygon != null)
                    {
                        smPolygon.Clear();
                        foreach (var openObject in openPolygon.Points)
                        {
                            var point = (Point) creator.CreateObject(openObject, openModel, false, refMap, messages);
                            smPolygon.Add(point);
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Only the segment's start point is converted by this method, through the same point
            /// creation that polylines and polygons use.
            /// </summary>
            private bool ConvertLineSegment2D(StructuralModelCreator creator, object openObj, object smObj,
                OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
            {
                var smSegment = smObj as LineSegment2D;
                if (smSegment != null)
                {
                    var openSegment = openObj as SyneLin.OpenModel.Geometry2D.LineSegment2D;
                    if (openSegment != null)
                        smSegment.StartPoint = (Point) creator.CreateObject(openSegment.StartPoint, openModel, false, refMap, messages);
                }
                return true;
            }

            #endregion 
     }
}
