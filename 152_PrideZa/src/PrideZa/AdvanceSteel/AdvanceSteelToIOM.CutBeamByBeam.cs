/*
 * For one Advance Steel beam, turns each of its multi-contour notches into cut-beam-by-beam
 * records on the last connection in the open model. The beam is found by handle among
 * connectionDescriptor's beams, and its exported BeamData is found by name; without that BeamData
 * nothing is added. For each notch, a plate whose contour is parallel to the notch, or which
 * shares the notch's layer and is coplanar with it, becomes a welded cutter if it was exported.
 * Otherwise, a notch created by a joint is cut by the joint's other beams. Any other notch becomes
 * a negative plate built from its contour, moved and thickened to the notch depth.
 */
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
        /// The last entry of openModel.Connections is treated as the connection being built, so the
        /// list must not be empty when this runs.
        /// </summary>
        public void AddCutBeamByBeam(List<BeamMultiContourNotch> beamMultiContourNotchs, long beamASId, OpenModel openModel)
        {
            Beam notchedBeam = null;
            BeamData beamData;



            // Linear search by handle; the first match wins, and notchedBeam stays null when no
            // beam matches.
            foreach (Beam beam in connectionDescriptor.GetAllBeams())
            {
                if (beam.Handle == beamASId)
                {
                    notchedBeam = beam;
                    break;
                }
            }

            beamData = null;
            foreach (BeamData connectionBeam in openModel.Connections[openModel.Connections.Count - 1].Beams)
            {

                // Exported beams are named with the decimal handle, so the name ties the Advance
                // Steel beam to its BeamData.
                if (connectionBeam.Name == beamASId.ToString())
                {

                    beamData = connectionBeam;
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

                // A plate with a parallel contour ends the search at once. A same-layer coplanar
                // plate only records its id and the loop continues, so a later plate can replace
                // that choice.
                foreach (Plate allPlate in connectionDescriptor.GetAllPlates())
                {
                    Polyline3d contour = new Polyline3d();
                    allPlate.GetContour(0.0, out contour);
                    if (contourSpeleted.IsParallelToPlane(contour, new Tol()))
                    {
                        long handle = allPlate.Handle;
                        // Handle followed by unique id is the form that is compared with exported
                        // plate names below.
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

                // If a plate id was found but no exported plate carries that name, plateFlag stays
                // false and the notch falls through to the negative-plate path. Every exported
                // plate with that name gets its own cut.
                if (plateAsId != "")
                {
                    foreach (PlateData exportedPlate in openModel.Connections[openModel.Connections.Count - 1].Plates)
                    {
                        if (exportedPlate.Name == plateAsId)
                        {
                            plateFlag = true;
                            List<CutBeamByBeamData> cutList = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                            CutBeamByBeamData plateCut = new CutBeamByBeamData();

                            plateCut.CuttingObject = new ReferenceElement(exportedPlate);
                            plateCut.ModifiedObject = new ReferenceElement(beamData);

                            // Plate cuts are welded with a fillet weld and zero offset, unlike the
                            // beam and negative-plate cuts below.
                            plateCut.IsWeld = true;
                            plateCut.Method = CutMethod.Surface;
                            plateCut.Orientation = CutOrientation.Perpendicular;
                            plateCut.DistanceComparison = DistanceComparison.Closer;
                            plateCut.Offset = 0.0;
                            plateCut.WeldType = WeldType.Fillet;
                            cutList.Add(plateCut);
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

                        // Every operation of the joint is matched against every connection beam,
                        // so one notch can yield cuts from several beams.
                        foreach (ObjectId operationId in joint.Operations())
                        {
                            foreach (Beam jointBeam in connectionDescriptor.GetAllBeams())
                            {
                                // The notched beam is excluded so it is never cut by itself.
                                if (jointBeam.GetUniqueId().CompareCASSHandles(operationId.Value) == 0 && jointBeam.Handle != notchedBeam.Handle)
                                {
                                    bool hasWeld = HasWeldBetweenBeams(jointBeam, notchedBeam);
                                    List<BeamData> connectionBeams = openModel.Connections[openModel.Connections.Count - 1].Beams;
                                    foreach (BeamData jointBeamData in connectionBeams)
                                    {
                                        string beamName = jointBeamData.Name;
                                        long handle = jointBeam.Handle;
                                        if (!(beamName == handle.ToString()))
                                        {
                                            continue;
                                        }

                                        // The new cut's IsWeld is the opposite of hasWeld, and no
                                        // cut is added when FindCutBetweenBeams returns true.
                                        if (!FindCutBetweenBeams(jointBeamData, beamData, hasWeld, openModel))
                                        {
                                            List<CutBeamByBeamData> cutList = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                                            CutBeamByBeamData jointCut = new CutBeamByBeamData();
                                            jointCut.CuttingObject = new ReferenceElement(jointBeamData);
                                            jointCut.ModifiedObject = new ReferenceElement(beamData);
                                            jointCut.IsWeld = !hasWeld;
                                            jointCut.Method = CutMethod.Surface;
                                            jointCut.Orientation = CutOrientation.Perpendicular;
                                            jointCut.DistanceComparison = DistanceComparison.Closer;
                                            cutList.Add(jointCut);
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

                // Ogib and Depth are both scaled by 0.001. For example, Depth 50 and Ogib 10 give
                // normalCutDepth (50 − 10) × 0.001 = 0.04.
                double behindBeamDepth = beamMultiContourNotch.Ogib;
                double normalCutDepth = (beamMultiContourNotch.Depth - behindBeamDepth) * 0.001;
                Plate notchPlate = new Plate(beamMultiContourNotch.Contour);
                // The plate is built from the same notch contour and then reshaped below, so
                // PlateBuild's origin and thickness are only a starting point.
                PlateData plateData = GenerateToOpenModel.PlateBuild(this, openModel, notchPlate, isPlate: true);
                plateData.IsNegativeObject = true;

                // AxisZ is copied into an Advance Steel vector so the library's Normalize and
                // vector arithmetic can be used on it.
                Autodesk.AdvanceSteel.Geometry.Vector3d axisZ = new Autodesk.AdvanceSteel.Geometry.Vector3d(plateData.AxisZ.X, plateData.AxisZ.Y, plateData.AxisZ.Z);
                Autodesk.AdvanceSteel.Geometry.Vector3d normal = axisZ.Normalize();
                // First shift: with Ogib 10, the origin moves 0.01 along the plate normal.
                normal = normal * (behindBeamDepth * 0.001);
                Autodesk.AdvanceSteel.Geometry.Point3d pt = new Autodesk.AdvanceSteel.Geometry.Point3d(plateData.Origin.X, plateData.Origin.Y, plateData.Origin.Z);
                pt = pt + normal;
                Autodesk.AdvanceSteel.Geometry.Vector3d offset = axisZ.Normalize();
                // Second shift: with normalCutDepth 0.04 and a built thickness of 0.01, the origin
                // moves a further (0.04 − 0.01) / 2 = 0.015, so the total shift is 0.025.
                offset = offset * ((Math.Abs(normalCutDepth) - plateData.Thickness) / 2.0);
                pt = pt + offset;

                SyneLin.OpenModel.Geometry3D.Point3D origin = new SyneLin.OpenModel.Geometry3D.Point3D();
                origin.X = pt.x;
                origin.Y = pt.y;
                origin.Z = pt.z;
                plateData.Origin = origin;
                // Math.Abs keeps the thickness positive even when Ogib exceeds Depth; in that case
                // the second shift uses the absolute depth too.
                plateData.Thickness = Math.Abs(normalCutDepth);

                List<CutBeamByBeamData> notchCuts = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                CutBeamByBeamData notchCut = new CutBeamByBeamData();
                notchCut.CuttingObject = new ReferenceElement(plateData);
                notchCut.ModifiedObject = new ReferenceElement(beamData);
                // The negative plate acts only as a cutting body, so no weld is recorded for it.
                notchCut.IsWeld = false;
                notchCut.Method = CutMethod.Surface;
                notchCut.Orientation = CutOrientation.Perpendicular;
                notchCut.DistanceComparison = DistanceComparison.Closer;

                notchCuts.Add(notchCut);
            }
        }
    }
}
