/*
 * Builds a display record for an entity picked in the editor: a name, an operation id, a unique id
 * and a one-line localized description. The single method tests the object's runtime type against
 * a chain of branches, and the first branch that matches builds the description. A branch reads
 * from the view model itself, from the data object it wraps, or, for walls and diaphragms, from a
 * parameter record looked up in DRDesignModel2D by operation id. Descriptions join resource
 * captions with numbers formatted by unit converters in the calling thread's UI culture. The
 * method returns null when no branch matches, and it throws for wall or diaphragm shape codes it
 * does not handle.
 */
#region Using directives
using System;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Windows;
using GALVENO;
using CI.Common.UnitConverters;
using DRDModeler.Services.Common;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesign;
using SyneLin.OpenModel.Geometry;
using System.ComponentModel;
using System.Windows.Media;
using System.Security.Cryptography;
using System.Windows.Media.Media3D;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SyneLin.DRDesignDRModel2DClearSript;
using System.Threading;
using SyneLin.WsBasicTypes;
using Point = System.Windows.Point;
using System.Security.Policy;
using DRDModeler.DRDPlugIn.DataContract;
using SyneLin.DRDesignCalculator;
#endregion
namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns the info record for one entity, or null when the type is not recognised. A null
        /// entity fails every `is` test, so it also yields null. Branches are tested top to bottom
        /// and the first matching type wins, so a derived type listed below its base type would
        /// never reach its own branch. Each branch fills OperationID and UniqueID from whatever ids
        /// its source object carries, and uses -1 where it has no id to give.
        /// </summary>
        public DRDEntityInfo GetDRDEntityInfo(Object entity)
        {
            // Fresh converters are created on every call, so no formatting state is shared between
            // calls. GLConverter formats most lengths. PLConverter formats diameters and the
            // "BOMR" bar length, GLLConverter formats the "BOMK" mesh value, and ForceConverter
            // formats line and surface load magnitudes. Point loads use converters carried by
            // their own view model instead.
            GLConverter oGLConverter = new GLConverter();
            GLLConverter oGLLConverter = new GLLConverter();
            PLConverter oPLConverter = new PLConverter();
            ForceConverter oForceConverter = new ForceConverter();

            // A real-model 1D member is described as "name-Member1D (RealModel): Length <value>
            // <signOnly text>", with the length taken from PolylineLength.
            if (entity is Member1DVM)
            {
                Member1DVM entityMember = (entity as Member1DVM);
                string sb = string.Empty;
                sb += entityMember.Attributes.Name + "-";
                sb += Properties.Resources.Member1D + " (" + Properties.Resources.RealModel + "): ";
                sb += Properties.Resources.InputCmdMember1D_Length + " ";
                // Every number is rendered by two Convert calls: the first, with a null parameter,
                // gives the value text, and the second, with "signOnly", gives the text written
                // after it. The ?.ToString() means a null converter result appends nothing,
                // because concatenating a null string adds an empty one.
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                // The record keeps the member's OperationId and its Id apart; other branches
                // sometimes put the same id in both fields.
                return new DRDEntityInfo() { Name = entityMember.Attributes.Name, OperationID = entityMember.OperationId, UniqueID = entityMember.Id, Description = sb };
            }
            else if (entity is FrameJointVM)
            {
                FrameJointVM entityMember = (entity as FrameJointVM);
                string sb = string.Empty;

                // For frame joints the heading comes from GetFrameJointTypeDescription, which is
                // given the joint type, the joint name and the attribute name, instead of the
                // "name-Member1D" prefix used for plain members.
                sb += this.GetFrameJointTypeDescription(entityMember.FrameJointType, entityMember.FrameJointName, entityMember.Attributes.Name);

                // The RealModel label is the only text that separates this joint from the
                // WallsIFrameJointVM branch below, which writes CalculationModel and is otherwise
                // built the same way.
                sb += " (" + Properties.Resources.RealModel + "): ";
                sb += Properties.Resources.InputCmdMember1D_Length + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                return new DRDEntityInfo() { Name = entityMember.Attributes.Name, OperationID = entityMember.OperationId, UniqueID = entityMember.Id, Description = sb };
            }
            else if (entity is WallsIFrameJointVM)
            {
                WallsIFrameJointVM entityMember = (entity as WallsIFrameJointVM);
                string sb = string.Empty;

                sb += this.GetFrameJointTypeDescription(entityMember.FrameJointType, entityMember.FrameJointName, entityMember.Attributes.Name);

                // This joint type belongs to the calculation model, so it is labelled
                // CalculationModel; the length is still read from PolylineLength.
                sb += " (" + Properties.Resources.CalculationModel + "): ";
                sb += Properties.Resources.InputCmdMember1D_Length + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                return new DRDEntityInfo() { Name = entityMember.Attributes.Name, OperationID = entityMember.OperationId, UniqueID = entityMember.Id, Description = sb };

            }
            else if (entity is WallsInMember1DVM)
            {
                WallsInMember1DVM entityMember = (entity as WallsInMember1DVM);
                string sb = string.Empty;
                sb += entityMember.Attributes.Name + "-";
                // This is the calculation-model counterpart of the Member1DVM branch: the same
                // layout, with CalculationModel in place of RealModel.
                sb += Properties.Resources.Member1D + " (" + Properties.Resources.CalculationModel + "): ";
                sb += Properties.Resources.InputCmdMember1D_Length + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMember.PolylineLength, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                return new DRDEntityInfo() { Name = entityMember.Attributes.Name, OperationID = entityMember.OperationId, UniqueID = entityMember.Id, Description = sb };
            }
            else if (entity is Wall2D)
            {
                Wall2D entityMember = (entity as Wall2D);
                // A Wall2D can stand for either a wall or a diaphragm. The wall parameter record
                // is looked up first, and the diaphragm record only if no wall matches. If both
                // lookups return null, neither inner return runs, control leaves the if chain and
                // the method returns null.
                var ent = this.DRDesignModel2D.Member.GetWallParamByOperationId(entityMember.OperationId);
                if (ent != null)
                {

                    string sb = string.Empty;
                    sb += ent.Name + "-";


                    // Only wall shape codes 1 and 2 are described. Any other code throws, so a new
                    // wall shape needs its own case here.
                    switch (ent.ShapeCode)
                    {
                        case 1:
                            sb += Properties.Resources.GeneralWall + ": ";
                            sb += Properties.Resources.Boundary + " ";
                            // Shape code 1 has no stored width or height, so the outline's
                            // bounding box is shown instead, as "<width> x <height> <signOnly
                            // text>, ". The signOnly text is written once, after the height.
                            sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " x ";
                            sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                            sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                            break;
                        case 2:
                            sb += Properties.Resources.RectangularWall + ": ";
                            sb += Properties.Resources.WidthCaption + " ";
                            // Shape code 2 shows the width and height stored on the parameter
                            // record, each followed by its own signOnly text and a ", ".
                            sb += oGLConverter.Convert(ent.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                            sb += oGLConverter.Convert(ent.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                            sb += Properties.Resources.HeightCaption + " ";
                            sb += oGLConverter.Convert(ent.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                            sb += oGLConverter.Convert(ent.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                            break;
                        default:
                            // The exception carries only the method name and leaves this method,
                            // so the caller gets no partial info for an unhandled shape.
                            throw new NotImplementedException("GetDRDEntityInfo");
                    }

                    // Thickness and material are shared by both wall shapes. Each case ends its
                    // text with ", ", so the thickness caption always follows a comma.
                    sb += Properties.Resources.ThicknessCaption + " ";
                    sb += oGLConverter.Convert(ent.Thickness, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(ent.Thickness, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";


                    sb += Properties.Resources.MaterialCaption + " ";
                    // The material name is read from the Wall2D and not from the parameter record,
                    // so Material must be set on the wall for this line to succeed.
                    sb += entityMember.Material.Name;
                    // Name and OperationID come from the parameter record, while UniqueID is the
                    // Id of the Wall2D that was picked.
                    return new DRDEntityInfo() { Name = ent.Name, OperationID = ent.OperationId, UniqueID = entityMember.Id, Description = sb };
                }
                else
                {
                    // The diaphragm parameter is found by the same operation id that failed the
                    // wall lookup.
                    var entDiaphragm = this.DRDesignModel2D.Member.GetDiaphragmParamByOperationId(entityMember.OperationId);
                    if (entDiaphragm != null)
                    {
                        string sb = string.Empty;
                        sb += entDiaphragm.Name + "-";


                        // Diaphragms accept shape codes 1, 2 and 4. Codes 2 and 4 show the same
                        // width and height fields and differ only in the DiaphragmTwoWayBridge or
                        // DiaphragmHighwayBridge label. Any other code throws.
                        switch (entDiaphragm.ShapeCode)
                        {
                            case 1:
                                sb += Properties.Resources.GeneralDiaphragm + ": ";
                                sb += Properties.Resources.Boundary + " ";
                                // As with general walls, shape code 1 takes its size from the
                                // outline bounds of the Wall2D geometry and not from the parameter
                                // record.
                                sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " x ";
                                sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                                sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                                break;
                            case 2:
                                sb += Properties.Resources.Diaphragm + " " + Properties.Resources.DiaphragmTwoWayBridge + ": ";
                                sb += Properties.Resources.WidthCaption + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                                sb += Properties.Resources.HeightCaption + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                                break;
                            case 4:
                                sb += Properties.Resources.Diaphragm + " " + Properties.Resources.DiaphragmHighwayBridge + ": ";
                                sb += Properties.Resources.WidthCaption + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                                sb += Properties.Resources.HeightCaption + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                                sb += oGLConverter.Convert(entDiaphragm.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                                break;
                            default:
                                // An unhandled diaphragm shape code throws in the same way as an
                                // unhandled wall shape code.
                                throw new NotImplementedException("GetDRDEntityInfo");
                        }

                        // Thickness and material follow the same layout as for walls; the material
                        // is again read from the Wall2D.
                        sb += Properties.Resources.ThicknessCaption + " ";
                        sb += oGLConverter.Convert(entDiaphragm.Thickness, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                        sb += oGLConverter.Convert(entDiaphragm.Thickness, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";


                        sb += Properties.Resources.MaterialCaption + " ";
                        sb += entityMember.Material.Name;
                        return new DRDEntityInfo() { Name = entDiaphragm.Name, OperationID = entDiaphragm.OperationId, UniqueID = entityMember.Id, Description = sb };
                    }

                }

            }
            else if (entity is BearingPlateVM)
            {
                // BearingPlatePresented may be null, and every later access in this branch checks
                // for that.
                BearingPlate2D entityMember = (entity as BearingPlateVM).BearingPlatePresented;
                var sb = string.Empty;
                // When the plate is null, the ?. access gives a null name, so the description
                // starts with a bare "-" and is followed only by the caption.
                sb += entityMember?.Name + "-";
                sb += Properties.Resources.BearingPlateCaption;

                if (entityMember != null)
                {
                    // Geometry and Material are each optional. When the geometry is present, the
                    // width comes from its outline bounds and the thickness from the plate. A
                    // missing material leaves the text ending in ", " after the thickness.
                    if (entityMember.Geometry != null)
                    {
                        sb += ": " + Properties.Resources.WidthCaption + " ";
                        sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                        sb += oGLConverter.Convert(entityMember.Geometry.Outline.Bounds.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                        sb += Properties.Resources.ThicknessCaption + " ";
                        sb += oGLConverter.Convert(entityMember.Thickness, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                        sb += oGLConverter.Convert(entityMember.Thickness, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                    }
                    if (entityMember.Material != null)
                    {
                        sb += Properties.Resources.MaterialCaption + " ";
                        sb += entityMember.Material.Name;
                    }
                }

                // With a null plate the record gets a null Name and -1 for both ids, through the
                // ?? fallbacks.
                return new DRDEntityInfo() { Name = entityMember?.Name, OperationID = entityMember?.OperationId ?? -1, UniqueID = entityMember?.Id ?? -1, Description = sb };
            }
            else if (entity is FixingDeviceVM)
            {
                FixingDeviceVM entityMember = (entity as FixingDeviceVM);
                // The name, radius and both ids all come from OriginalData, so this branch needs
                // it to be non-null.
                var ent = entityMember.OriginalData;
                var sb = string.Empty;
                sb += ent.Name + "-";
                // IsSupport picks the PatchSupport or PatchLoad caption; the rest of the text is
                // the same for both.
                var name = entityMember.IsSupport ? Properties.Resources.PatchSupport : Properties.Resources.PatchLoad;
                sb += name + ": ";

                sb += Properties.Resources.DistributedPointLoadRadius + " ";
                sb += oGLConverter.Convert(ent.RadiusOfLoadCircle, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(ent.RadiusOfLoadCircle, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();


                return new DRDEntityInfo() { Name = ent.Name, OperationID = ent.OperationId, UniqueID = ent.Id, Description = sb };

            }
            else if (entity is PointSupportVM || entity is PlannarPointSupportVM)
            {
                // Both point-support view model types wrap a PointSupport2D, so the description
                // code below is shared and only the source of the object differs.
                PointSupport2D entityMember = null;
                if (entity is PlannarPointSupportVM)
                {
                    entityMember = (entity as PlannarPointSupportVM).PointSupport;
                }
                else
                {
                    entityMember = (entity as PointSupportVM).PointSupport;
                }

                var sb = string.Empty;
                // Unlike most branches, the "name-" prefix is left out when the name is null or
                // empty.
                if (!string.IsNullOrEmpty(entityMember.Name))
                {
                    sb += entityMember.Name + "-";
                }
                sb += Properties.Resources.PointSupport + ": ";
                // The restrained directions are listed with ", " written only when a later flag is
                // also set. For example, X and RZ set with Y clear gives "X, Ry", and Y alone
                // gives "Z". With no flags set, the text ends at ": ".
                if (entityMember.X)
                {
                    sb += "X";
                    if (entityMember.Y || entityMember.RZ)
                    {
                        sb += ", ";
                    }
                }
                if (entityMember.Y)
                {
                    // The Y flag is shown as "Z" and the RZ flag as "Ry"; the labels differ from
                    // the property names.
                    sb += "Z";
                    if (entityMember.RZ)
                    {
                        sb += ", ";
                    }
                }
                if (entityMember.RZ)
                {
                    sb += "Ry";
                }
                // Name may be null or empty here, because the record copies it unchanged.
                return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.OperationId, UniqueID = entityMember.Id, Description = sb };
            }
            else if (entity is PlannarDistributionZoneSupportVM)
            {
                PlannarDistributionZoneSupportVM entityMember = (entity as PlannarDistributionZoneSupportVM);
                var sb = string.Empty;
                if (!string.IsNullOrEmpty(entityMember.Name))
                {
                    sb += entityMember.Name + "-";
                }
                sb += Properties.Resources.DistributionZone + ": ";
                // WallThickenss decides the layout: when it is zero the support is described by
                // its radius, otherwise by its width. The width text keeps a trailing ", ".
                if (entityMember.WallThickenss.IsZero())
                {
                    sb += Properties.Resources.DistributedPointLoadRadius + " ";
                    sb += oGLConverter.Convert(entityMember.PointSupport.RadiusOfSupport, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(entityMember.PointSupport.RadiusOfSupport, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                }
                else
                {
                    sb += Properties.Resources.Width + " ";
                    sb += oGLConverter.Convert(entityMember.PointSupport.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(entityMember.PointSupport.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                }


                // No separate unique id is read here, so both record ids are set to
                // PointSupport.OperationId.
                return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.PointSupport.OperationId, UniqueID = entityMember.PointSupport.OperationId, Description = sb };
            }
            else if (entity is LineSupportVM || entity is PlannarLineSupportVM)
            {
                // Both line-support view model types supply a LineSupport2D, which gives the name
                // and ids, and a parameter object, which gives the flags and the length.
                LineSupport2D loc_LineSupport = null;
                ILineSupportParam loc_UserLineSupportEx = null;
                if (entity is LineSupportVM)
                {
                    LineSupportVM entityMember = (entity as LineSupportVM);
                    loc_LineSupport = entityMember.LineSupport;
                    loc_UserLineSupportEx = entityMember.Parameter;
                }
                else
                {
                    PlannarLineSupportVM entityMember = (entity as PlannarLineSupportVM);
                    loc_LineSupport = entityMember.LineSupport;
                    loc_UserLineSupportEx = entityMember.Parameter;
                }
                var sb = string.Empty;
                sb += loc_LineSupport.Name + "-";
                sb += Properties.Resources.LineSupport + ": ";
                // Separators follow the same scheme as point supports. Here the ", " before Ry is
                // written inside the Z block. The pressure-only note attaches directly after
                // Z, for example "Z (pressure only), Ry".
                if (loc_UserLineSupportEx.X)
                {
                    sb += "X";
                    if (loc_UserLineSupportEx.Y || loc_UserLineSupportEx.Rz)
                    {
                        sb += ", ";
                    }
                }
                if (loc_UserLineSupportEx.Y)
                {
                    sb += "Z";
                    if (loc_UserLineSupportEx.IsPressureOnlyY)
                    {
                        sb += string.Format(" ({0})", Properties.Resources.PressureOnly);
                    }
                    if (loc_UserLineSupportEx.Rz)
                    {
                        sb += ", ";
                    }
                }
                if (loc_UserLineSupportEx.Rz)
                {
                    sb += "Ry";
                }
                // The support length is always appended after the list of directions, whichever
                // flags are set.
                sb += ", " + Properties.Resources.InputCmdMember1D_Length + " ";
                sb += oGLConverter.Convert(loc_UserLineSupportEx.SupportLength, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(loc_UserLineSupportEx.SupportLength, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                // The ids come from the LineSupport2D and not from the parameter object.
                return new DRDEntityInfo() { Name = loc_LineSupport.Name, OperationID = loc_LineSupport.OperationId, UniqueID = loc_LineSupport.Id, Description = sb };
            }
            else if (entity is ReinforcementVM)
            {
                ReinforcementVM entityMember = (entity as ReinforcementVM);

                // The TypeName comparisons are ordinal and case-sensitive. Only the exact strings
                // "BOMR" and "BOMK" get their own layouts; every other value, null included, uses
                // the general layout.
                if (entityMember.TypeName == "BOMR")
                {
                    // These headings use the Item caption and ItemName, not Name, although Name is
                    // what goes into the record.
                    var sb = string.Format("{0} {1}: ", Properties.Resources.Item, entityMember.ItemName);
                    sb += Properties.Resources.MaterialCaption + " ";
                    sb += entityMember.MaterialName + ", ";
                    // The first diameter is written, then a second diameter in parentheses
                    // directly after it when that is non-zero, and then one signOnly text taken
                    // from the first diameter: "<first>(<second>) <signOnly text>".
                    sb += Properties.Resources.Diameter + " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                    if (!entityMember.DiameterSecond.IsZero())
                    {
                        // string.Format writes a null converter result as an empty string, so a
                        // missing second diameter gives "()".
                        sb += string.Format("({0})", oPLConverter.Convert(entityMember.DiameterSecond, typeof(string), null, Thread.CurrentThread.CurrentUICulture));
                    }
                    sb += " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                    // The length is shown only when it is non-zero, and in this branch it is
                    // formatted with PLConverter.
                    if (!entityMember.Length.IsZero())
                    {
                        sb += ", " + Properties.Resources.InputCmdMember1D_Length + " " + oPLConverter.Convert(entityMember.Length, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                        sb += " " + oPLConverter.Convert(entityMember.Length, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                    }
                    // A bar count of zero is left out; any other value is appended as a plain
                    // integer without a converter.
                    if (entityMember.NoOfBars != 0)
                    {
                        sb += ", " + Properties.Resources.NumberOfBars + " " + entityMember.NoOfBars;
                    }

                    // Reinforcement has a single Id, which fills both OperationID and UniqueID.
                    return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.Id, UniqueID = entityMember.Id, Description = sb };
                }
                else if (entityMember.TypeName == "BOMK")
                {
                    var sb = string.Format("{0} {1}: ", Properties.Resources.Item, entityMember.ItemName);
                    sb += Properties.Resources.MaterialCaption + " ";
                    sb += entityMember.MaterialName + ", ";
                    sb += Properties.Resources.Diameter + " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                    if (!entityMember.DiameterSecond.IsZero())
                    {
                        sb += string.Format("({0})", oPLConverter.Convert(entityMember.DiameterSecond, typeof(string), null, Thread.CurrentThread.CurrentUICulture));
                    }
                    sb += " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                    if (!entityMember.Length.IsZero())
                    {
                        // In the "BOMK" layout the Length value is captioned WireMeshArea and
                        // formatted with GLLConverter rather than as a length.
                        sb += ", " + Properties.Resources.WireMeshArea + " " + oGLLConverter.Convert(entityMember.Length, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                        sb += " " + oGLLConverter.Convert(entityMember.Length, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                    }
                    if (entityMember.NoOfBars != 0)
                    {
                        // The same NoOfBars field is captioned NumberOfItems here.
                        sb += ", " + Properties.Resources.NumberOfItems + " " + entityMember.NoOfBars;
                    }

                    return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.Id, UniqueID = entityMember.Id, Description = sb };
                }
                else
                {
                    // The general heading writes ItemName and TypeName, each followed by its
                    // separator only when it is non-empty. For example, ItemName "A" with an empty
                    // TypeName gives "A-" followed directly by the material caption.
                    var sb = string.Empty;
                    sb += entityMember.ItemName;
                    if (!string.IsNullOrEmpty(entityMember.ItemName))
                    {
                        sb += "-";
                    }

                    sb += entityMember.TypeName;
                    if (!string.IsNullOrEmpty(entityMember.TypeName))
                    {
                        sb += ": ";
                    }
                    sb += Properties.Resources.MaterialCaption + " ";
                    sb += entityMember.MaterialName + ", ";
                    sb += Properties.Resources.Diameter + " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                    if (!entityMember.DiameterSecond.IsZero())
                    {
                        sb += string.Format("({0})", oPLConverter.Convert(entityMember.DiameterSecond, typeof(string), null, Thread.CurrentThread.CurrentUICulture));
                    }
                    sb += " " + oPLConverter.Convert(entityMember.DiameterFirst, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                    if (!entityMember.Length.IsZero())
                    {
                        // In this layout the length goes through GLConverter, whereas the "BOMR"
                        // layout uses PLConverter.
                        sb += ", " + Properties.Resources.InputCmdMember1D_Length + " " + oGLConverter.Convert(entityMember.Length, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();
                        sb += " " + oGLConverter.Convert(entityMember.Length, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                    }
                    if (entityMember.NoOfBars != 0)
                    {
                        // NoOfBars is captioned NumReinfLayers in the general layout.
                        sb += ", " + Properties.Resources.NumReinfLayers + " " + entityMember.NoOfBars;
                    }

                    return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.Id, UniqueID = entityMember.Id, Description = sb };
                }


            }
            else if (entity is TendonVM entityTendon)
            {
                var sb = string.Format("{0} {1}: ", Properties.Resources.Item, entityTendon.Name);
                sb += Properties.Resources.MaterialCaption + " ";
                sb += entityTendon.Tendon.Material.Name + ", ";
                // The description ends with the diameter: no signOnly text and no length follow
                // it.
                sb += Properties.Resources.Diameter + " " + oPLConverter.Convert(entityTendon.Tendon.TotalDiameter, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString();

                return new DRDEntityInfo() { Name = entityTendon.Name, OperationID = entityTendon.Id, UniqueID = entityTendon.Id, Description = sb };
            }
            else if (entity is LoadInPointVM)
            {
                LoadInPointVM entityMember = (entity as LoadInPointVM);
                var sb = string.Empty;
                // The name comes from OriginalData, but the record's Name is left empty.
                sb += entityMember.OriginalData.Name + "-";
                //Point
                if (!entityMember.LoadInPoint.Fx.IsZero())
                {
                    sb += Properties.Resources.PointLoad + ": ";
                    sb += Properties.Resources.Value + " " + entityMember.ForceUnitConverter.Convert(entityMember.LoadInPoint.Fx, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += entityMember.ForceUnitConverter.Convert(entityMember.LoadInPoint.Fx, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                    sb += " (" + Properties.Resources.CoordSys_Global + ": ";
                }
                // The global components Imp.X and Imp.Y are written as "Fx" and "Fz" whether or
                // not the heading above was written. With Fx zero they appear after "name-"
                // without any heading.
                if (!entityMember.OriginalData.Imp.X.IsZero())
                {
                    sb += "Fx " + entityMember.ForceUnitConverter.Convert(entityMember.OriginalData.Imp.X, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += entityMember.ForceUnitConverter.Convert(entityMember.OriginalData.Imp.X, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                }
                // The comma between the two components is written only when both are non-zero, so
                // a single component appears alone inside the parentheses.
                if (!entityMember.OriginalData.Imp.X.IsZero() && !entityMember.OriginalData.Imp.Y.IsZero())
                {
                    sb += ", ";
                }
                if (!entityMember.OriginalData.Imp.Y.IsZero())
                {
                    sb += "Fz " + entityMember.ForceUnitConverter.Convert(entityMember.OriginalData.Imp.Y, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += entityMember.ForceUnitConverter.Convert(entityMember.OriginalData.Imp.Y, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                }
                if (!entityMember.LoadInPoint.Fx.IsZero())
                {
                    sb += ")";
                }

                //Moment
                if (!entityMember.OriginalData.Imp.Z.IsZero() && !entityMember.LoadInPoint.Fx.IsZero())
                {
                    sb += ", ";
                }
                if (!entityMember.OriginalData.Imp.Z.IsZero())
                {
                    sb += Properties.Resources.MomentLoad + ": ";
                    // The first My value is the absolute moment followed by the signOnly text of
                    // the signed moment. The global group then repeats the signed value, so a
                    // moment of -5 shows 5 first and -5 in parentheses.
                    sb += "My " + entityMember.MomentUnitConverter.Convert(Math.Abs(entityMember.OriginalData.Imp.Z), typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += entityMember.MomentUnitConverter.Convert(entityMember.OriginalData.Imp.Z, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                    sb += " (" + Properties.Resources.CoordSys_Global + ": ";
                    sb += "My " + entityMember.MomentUnitConverter.Convert(entityMember.OriginalData.Imp.Z, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += entityMember.MomentUnitConverter.Convert(entityMember.OriginalData.Imp.Z, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ")";
                }
                // Name is always empty for point loads; the ids come from OriginalData.
                return new DRDEntityInfo() { Name = string.Empty, OperationID = entityMember.OriginalData.OperationId, UniqueID = entityMember.OriginalData.Id, Description = sb };
            }
            else if (entity is PlannarDistributionZoneLoadVM)
            {
                var entityMember = entity as PlannarDistributionZoneLoadVM;
                var sb = string.Empty;
                if (!string.IsNullOrEmpty(entityMember.Name))
                {
                    // The name prefix is skipped when the name is empty, as for distribution-zone
                    // supports.
                    sb += entityMember.Name + "-";
                }
                sb += Properties.Resources.DistributionZone + ": ";
                sb += Properties.Resources.DistributedPointLoadRadius + " ";
                sb += oGLConverter.Convert(entityMember.PointLoad.RadiusOfLoad, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMember.PointLoad.RadiusOfLoad, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                // Both ids are filled from PointLoad.OperationId.
                return new DRDEntityInfo() { Name = entityMember.Name, OperationID = entityMember.PointLoad.OperationId, UniqueID = entityMember.PointLoad.OperationId, Description = sb };
            }
            else if (entity is LoadInLineVM)
            {
                LoadInLineVM entityMember = (entity as LoadInLineVM);
                // OriginalData must be a LineLoadImpulse2D: the as-cast otherwise gives null, and
                // reading impulse.Name throws.
                var impulse = entityMember.OriginalData as LineLoadImpulse2D;
                var sb = string.Empty;
                sb += impulse.Name + "-";
                sb += Properties.Resources.LineLoad + ": ";

                // Each end value is the length of its X/Y impulse vector, so the direction is not
                // shown. For example, BegImp (3, 4) gives 5 and (-3, -4) also gives 5.
                var loc_beg_magnitude = Math.Sqrt(Math.Pow(impulse.BegImp.X, 2) + Math.Pow(impulse.BegImp.Y, 2));
                var loc_end_magnitude = Math.Sqrt(Math.Pow(impulse.EndImp.X, 2) + Math.Pow(impulse.EndImp.Y, 2));

                sb += Properties.Resources.ValueBeg + " " + oForceConverter.Convert(loc_beg_magnitude, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oForceConverter.Convert(loc_beg_magnitude, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";

                sb += Properties.Resources.ValueEnd + " " + oForceConverter.Convert(loc_end_magnitude, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oForceConverter.Convert(loc_end_magnitude, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                // The length shown is the geometric length of the loaded line, not a value stored
                // on the impulse.
                sb += ", " + Properties.Resources.InputCmdMember1D_Length + " ";
                sb += oGLConverter.Convert(impulse.Line.Geometry.Length, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(impulse.Line.Geometry.Length, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                // The ids are read from entityMember.OriginalData, the same object that was cast
                // to impulse above.
                return new DRDEntityInfo() { Name = string.Empty, OperationID = entityMember.OriginalData.OperationId, UniqueID = entityMember.OriginalData.Id, Description = sb };
            }
            else if (entity is LoadInLineVMSurface)
            {
                LoadInLineVMSurface entityMember = (entity as LoadInLineVMSurface);
                // OriginalData must be a SurfaceLoadImpulse2D, for the same reason as the
                // line-load cast.
                var impulse = entityMember.OriginalData as SurfaceLoadImpulse2D;
                var sb = string.Empty;
                sb += impulse.Name + "-";
                sb += Properties.Resources.SurfaceLoad + ": ";

                // The single value is the length of the impulse vector; for example, Imp (6, 8)
                // gives 10.
                var loc_magnitude = Math.Sqrt(Math.Pow(impulse.Imp.X, 2) + Math.Pow(impulse.Imp.Y, 2));

                sb += Properties.Resources.Value + " " + oForceConverter.Convert(loc_magnitude, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oForceConverter.Convert(loc_magnitude, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();
                return new DRDEntityInfo() { Name = string.Empty, OperationID = entityMember.OriginalData.OperationId, UniqueID = entityMember.OriginalData.Id, Description = sb };
            }
            else if (entity is DimLineVM)
            {
                DimLineVM entityMember = (entity as DimLineVM);
                var sb = string.Empty;
                sb += Properties.Resources.DimensionLine;
                // A dimension line has only the fixed caption; its Id goes into OperationID and
                // UniqueID is -1.
                return new DRDEntityInfo() { Name = string.Empty, OperationID = entityMember.Id, UniqueID = -1, Description = sb };
            }
            else if (entity is InternalForceVM internalForceVM)
            {
                var sb = string.Empty;
                // This text is a literal string and does not come from the localized resources.
                sb += "Internal force";
                return new DRDEntityInfo() { Name = string.Empty, OperationID = internalForceVM.Id, UniqueID = -1, Description = sb };
            }
            else if (entity is AuxiliaryLineVMOpening)
            {
                // The opening data comes from DataElement, which supplies the name, the shape code
                // and the operation id.
                var entityMemeber = (entity as AuxiliaryLineVMOpening).DataElement;
                var sb = string.Empty;
                sb += entityMemeber.Name + "-";
                // Shape codes 4, 2, 1 and 8 each add their caption, and any other code adds
                // nothing. The Opening caption is appended directly with no separator, so code 4
                // gives "name-" followed by the Circular and Opening captions run together.
                if (entityMemeber.ShapeCode == 4)
                {
                    sb += Properties.Resources.Circular;
                }
                else if (entityMemeber.ShapeCode == 2)
                {
                    sb += Properties.Resources.Rectangular;
                }
                else if (entityMemeber.ShapeCode == 1)
                {
                    sb += Properties.Resources.General;
                }
                else if (entityMemeber.ShapeCode == 8)
                {
                    sb += Properties.Resources.RectangularByOffsets;
                }
                sb += Properties.Resources.Opening;
                // Opening records never carry a unique id and always get -1.
                return new DRDEntityInfo() { Name = entityMemeber.Name, OperationID = entityMemeber.OperationId, UniqueID = -1, Description = sb };
            }
            else if (entity is PlannarOpeningVM)
            {
                var entityMemeber = (entity as PlannarOpeningVM).Opening;
                var sb = string.Empty;
                sb += entityMemeber.Name + "-";
                // Codes 4 and 2 add their dimensions, each ending in ", ". Codes 1 and 8 add only
                // a caption, and any other code leaves just "name-".
                if (entityMemeber.ShapeCode == 4)
                {
                    sb += Properties.Resources.CircularOpening + ": ";
                    sb += Properties.Resources.Diameter + " ";
                    sb += oGLConverter.Convert(entityMemeber.Diameter, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(entityMemeber.Diameter, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                }
                else if (entityMemeber.ShapeCode == 2)
                {
                    sb += Properties.Resources.RectangularOpening + ": ";
                    sb += Properties.Resources.WidthCaption + " ";
                    sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                    sb += Properties.Resources.HeightCaption + " ";
                    sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                    sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                }
                else if (entityMemeber.ShapeCode == 1)
                {
                    sb += Properties.Resources.GeneralOpening;
                }
                else if (entityMemeber.ShapeCode == 8)
                {
                    sb += Properties.Resources.RectangularByOffsets;
                }
                // Like the auxiliary opening, this record gets UniqueID -1.
                return new DRDEntityInfo() { Name = entityMemeber.Name, OperationID = entityMemeber.OperationId, UniqueID = -1, Description = sb };
            }
            else if (entity is AuxiliaryLineVMDappedEnd)
            {
                // Width and height come from DataElement, and the text ends at the height unless a
                // haunch is set.
                var entityMemeber = (entity as AuxiliaryLineVMDappedEnd).DataElement;
                var sb = string.Empty;
                sb += entityMemeber.Name + "-";
                sb += Properties.Resources.DappedEnd + ": ";
                sb += Properties.Resources.WidthCaption + " ";
                sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                sb += Properties.Resources.HeightCaption + " ";
                sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                // When the haunch type is not None, ", " is written first and then the Left, Right
                // or Both caption. Any other value leaves only the ", ".
                if (entityMemeber.HaunchType != DappedEndHaunchType.None)
                {
                    sb += ", ";
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Left)
                    {
                        sb += Properties.Resources.HaunchLeft;
                    }
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Right)
                    {
                        sb += Properties.Resources.HaunchRight;
                    }
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Both)
                    {
                        sb += Properties.Resources.HaunchBoth;
                    }
                }
                return new DRDEntityInfo() { Name = entityMemeber.Name, OperationID = entityMemeber.OperationId, UniqueID = -1, Description = sb };
            }
            else if (entity is PlannarDappedEndVM)
            {
                // The plannar dapped end builds the same text from the DappedEnd it wraps.
                var entityMemeber = (entity as PlannarDappedEndVM).DappedEnd;
                var sb = string.Empty;
                sb += entityMemeber.Name + "-";
                sb += Properties.Resources.DappedEnd + ": ";
                sb += Properties.Resources.WidthCaption + " ";
                sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMemeber.Width, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString() + ", ";
                sb += Properties.Resources.HeightCaption + " ";
                sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString() + " ";
                sb += oGLConverter.Convert(entityMemeber.Height, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)?.ToString();

                if (entityMemeber.HaunchType != DappedEndHaunchType.None)
                {
                    sb += ", ";
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Left)
                    {
                        sb += Properties.Resources.HaunchLeft;
                    }
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Right)
                    {
                        sb += Properties.Resources.HaunchRight;
                    }
                    if (entityMemeber.HaunchType == DappedEndHaunchType.Both)
                    {
                        sb += Properties.Resources.HaunchBoth;
                    }
                }
                return new DRDEntityInfo() { Name = entityMemeber.Name, OperationID = entityMemeber.OperationId, UniqueID = -1, Description = sb };
            }
            else if (entity is PlannarTrimmedEndVM)
            {
                var entityMemeber = entity as PlannarTrimmedEndVM;
                var sb = string.Empty;
                // A trimmed end has no data of its own, so its name and operation id come from the
                // Member1D it belongs to.
                sb += entityMemeber.Member1D.Name + "-" + Properties.Resources.TrimmedEnd;
                return new DRDEntityInfo() { Name = entityMemeber.Member1D.Name, OperationID = entityMemeber.Member1D.OperationId, UniqueID = -1, Description = sb };
            }
            else if (entity is PlannarAnchoragePlateVM)
            {
                // Both anchor-plate types show the same LongReinfEndTypPerfectBond caption, with
                // no name and -1 for both ids.
                var sb = Properties.Resources.LongReinfEndTypPerfectBond;
                return new DRDEntityInfo() { Name = string.Empty, OperationID = -1, UniqueID = -1, Description = sb };
            }
            else if (entity is TendonAnchorPlateVM)
            {
                var sb = Properties.Resources.LongReinfEndTypPerfectBond;
                return new DRDEntityInfo() { Name = string.Empty, OperationID = -1, UniqueID = -1, Description = sb };
            }
            else if (entity is AuxiliaryArrowVM)
            {
                // The arrow caption depends on which of three arrow types the object is. If it is
                // none of them, the description stays empty but a record is still returned.
                var sb = string.Empty;
                if (entity is AuxiliaryArrowAnchorageVM)
                {
                    sb += Properties.Resources.ContinuousAnchorage;
                }
                if (entity is AuxiliaryArrowEdgeVM)
                {
                    sb += Properties.Resources.EdgeDirection;
                }
                if (entity is AuxiliaryArrowReinfVectorVM)
                {
                    sb += Properties.Resources.ReinforcementVector;
                }

                return new DRDEntityInfo() { Name = string.Empty, OperationID = -1, UniqueID = -1, Description = sb };
            }
            // This is reached by unmatched types, null input, and a Wall2D with neither a wall nor
            // a diaphragm parameter. Callers must handle a null result.
            return null;
        }
    }
}
