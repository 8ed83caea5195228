using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using System;
using System.Collections.Generic;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {

        /// <summary>
        /// For each notch, adds one or more cuts to the last connection in the model. Tries a
        /// matching plate first, then beams made by the notch's joint, and otherwise a new negative
        /// plate. Returns with no cuts if no beam in that connection is named with the handle.
        /// </summary>
        public void AddCutBeamByBeam(List<BeamMultiContourNotch> beamMultiContourNotchs, long beamASId, OpenModel openModel)
        {
            Beam beam2 = null;
            BeamData beamData;



            foreach (Beam item in connectionDescriptor.GetAllBeams())
            {
                if (item.Handle == beamASId)
                {
                    beam2 = item;
                    break;
                }
            }

            beamData = null;
            foreach (BeamData item5 in openModel.Connections[openModel.Connections.Count - 1].Beams)
            {

                if (item5.Name == beamASId.ToString())
                {

                    beamData = item5;
                    break;
                }
            }

            if (beamData == null)
            {
                return;
            }

            foreach (BeamMultiContourNotch beamMultiContourNotch in beamMultiContourNotchs)
            {
                Polyline3d contourSpeleted = beamMultiContourNotch.Contour;
                string plateAsId = "";

                // A plate with a parallel contour is taken and ends the search. A same-layer
                // coplanar plate is only remembered, so a later match overwrites it. The id is the
                // handle followed by the unique id, which is how plate names are matched below.
                foreach (Plate allPlate in connectionDescriptor.GetAllPlates())
                {
                    Polyline3d contour = new Polyline3d();
                    allPlate.GetContour(0.0, out contour);
                    if (contourSpeleted.IsParallelToPlane(contour, new Tol()))
                    {
                        long handle = allPlate.Handle;
                        plateAsId = handle.ToString() + allPlate.GetUniqueId();
                        break;
                    }

                    bool isCoplanar = contour.IsCoplanar(contourSpeleted);
                    if (allPlate.Layer.Equals(beamMultiContourNotch.Layer) & isCoplanar)
                    {
                        long handle = allPlate.Handle;
                        plateAsId = handle.ToString() + allPlate.GetUniqueId();
                    }
                }

                bool plateFlag = false;

                // If the id matches no exported plate, plateFlag stays false and the notch falls
                // through to the negative plate.
                if (plateAsId != "")
                {
                    foreach (PlateData item3 in openModel.Connections[openModel.Connections.Count - 1].Plates)
                    {
                        if (item3.Name == plateAsId)
                        {
                            plateFlag = true;
                            List<CutBeamByBeamData> cutList = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                            CutBeamByBeamData item4 = new CutBeamByBeamData();

                            item4.CuttingObject = new ReferenceElement(item3);
                            item4.ModifiedObject = new ReferenceElement(beamData);

                            item4.IsWeld = true;
                            item4.Method = CutMethod.Surface;
                            item4.Orientation = CutOrientation.Perpendicular;
                            item4.DistanceComparison = DistanceComparison.Closer;
                            item4.Offset = 0.0;
                            item4.WeldType = WeldType.Fillet;
                            cutList.Add(item4);
                        }
                    }
                }
                else
                {
                    // A joint-made notch never gets a negative plate, even when no beam cut is
                    // added. An owner that is not a UserAutoConstructionObject skips only this
                    // notch.
                    if (beamMultiContourNotch.IsCreatedByJoint)
                    {
                        plateFlag = true;
                        UserAutoConstructionObject joint = beamMultiContourNotch.Owner as UserAutoConstructionObject;
                        if (joint == null)
                        {
                            continue;
                        }

                        foreach (ObjectId item6 in joint.Operations())
                        {
                            foreach (Beam item7 in connectionDescriptor.GetAllBeams())
                            {
                                // Only beams created by the joint's operations count, and never
                                // the notched beam itself.
                                if (item7.GetUniqueId().CompareCASSHandles(item6.Value) == 0 && item7.Handle != beam2.Handle)
                                {
                                    bool flag = HasWeldBetweenBeams(item7, beam2);
                                    List<BeamData> list3 = openModel.Connections[openModel.Connections.Count - 1].Beams;
                                    foreach (BeamData item8 in list3)
                                    {
                                        string name2 = item8.Name;
                                        long handle = item7.Handle;
                                        if (!(name2 == handle.ToString()))
                                        {
                                            continue;
                                        }

                                        // A cut is added only when FindCutBetweenBeams returns
                                        // false. It is welded only when HasWeldBetweenBeams found
                                        // no weld between the two beams.
                                        if (!FindCutBetweenBeams(item8, beamData, flag, openModel))
                                        {
                                            List<CutBeamByBeamData> cutList = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                                            CutBeamByBeamData item9 = new CutBeamByBeamData();
                                            item9.CuttingObject = new ReferenceElement(item8);
                                            item9.ModifiedObject = new ReferenceElement(beamData);
                                            item9.IsWeld = !flag;
                                            item9.Method = CutMethod.Surface;
                                            item9.Orientation = CutOrientation.Perpendicular;
                                            item9.DistanceComparison = DistanceComparison.Closer;
                                            cutList.Add(item9);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                if (plateFlag)
                {
                    continue;
                }

                // Depth and Ogib are scaled by 0.001. For example, Depth 50 and Ogib 10 give a cut
                // depth of 0.04.
                double behindBeamDepth = beamMultiContourNotch.Ogib;
                double normalCutDepth = (beamMultiContourNotch.Depth - behindBeamDepth) * 0.001;
                Plate item = new Plate(beamMultiContourNotch.Contour);
                PlateData plateData = GenerateToOpenModel.PlateBuild(this, openModel, item, isPlate: true);
                // The plate is exported as negative volume, so it only removes material from the
                // beam.
                plateData.IsNegativeObject = true;

                Autodesk.AdvanceSteel.Geometry.Vector3d axisZ = new Autodesk.AdvanceSteel.Geometry.Vector3d(plateData.AxisZ.X, plateData.AxisZ.Y, plateData.AxisZ.Z);
                Autodesk.AdvanceSteel.Geometry.Vector3d normal = axisZ.Normalize();
                // The origin moves along the unit Z axis by Ogib × 0.001, then by half of (cut
                // depth minus the built thickness). With a built thickness of 0.01, that is 0.01 +
                // 0.015. This offset uses the thickness before it is replaced below.
                normal = normal * (behindBeamDepth * 0.001);
                Autodesk.AdvanceSteel.Geometry.Point3d pt = new Autodesk.AdvanceSteel.Geometry.Point3d(plateData.Origin.X, plateData.Origin.Y, plateData.Origin.Z);
                pt = pt + normal;
                Autodesk.AdvanceSteel.Geometry.Vector3d offset = axisZ.Normalize();
                offset = offset * ((Math.Abs(normalCutDepth) - plateData.Thickness) / 2.0);
                pt = pt + offset;

                SyneLin.OpenModel.Geometry3D.Point3D origin = new SyneLin.OpenModel.Geometry3D.Point3D();
                origin.X = pt.x;
                origin.Y = pt.y;
                origin.Z = pt.z;
                plateData.Origin = origin;
                // Taking the absolute value makes the thickness ignore the sign of Depth − Ogib.
                plateData.Thickness = Math.Abs(normalCutDepth);

                List<CutBeamByBeamData> cutList2 = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                CutBeamByBeamData item11 = new CutBeamByBeamData();
                item11.CuttingObject = new ReferenceElement(plateData);
                item11.ModifiedObject = new ReferenceElement(beamData);
                item11.IsWeld = false;
                item11.Method = CutMethod.Surface;
                item11.Orientation = CutOrientation.Perpendicular;
                item11.DistanceComparison = DistanceComparison.Closer;

                cutList2.Add(item11);
            }
        }
    }
}
