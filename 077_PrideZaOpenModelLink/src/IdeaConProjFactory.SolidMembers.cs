/*
 * Adds subtracting (negative) beams and plates of a connection descriptor to the connection data
 * as solid operation commands. Each beam cut also gets a work plane command and a cut command.
 * Shared counters tie the commands together: OperationId keys every command and advances after
 * each one, CurrentBeamId numbers the solid names, and BeamShorteningInx numbers the work plane
 * and cut names. Each solid is also registered in BeamIdMap and AllBeamOperationIdMap under its
 * OperationId plus a fixed offset. A cut command addresses its beam by that offset id and its
 * plane by the work plane's id, so the work plane must be added first.
 */
namespace PrideZa.OpenModelLink
{
	using GALVENO;
	using CI.Geometry3D;
	using GALVENO.StructModel.Geometry2D;
	using GALVENO.StructModel.Libraries.CrossSection;
	using ConModeler.ConnectionPlugIn;
	using ConModeler.CPServices;
	using ConModeler.Data;
	using ConModeler.DataInterfaces;
	using SyneLin.BimLink.Model;
	using SyneLin.Connections;
	using SyneLin.Connections.Commands;
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Properties;
	using SyneLin.GeometricItems;
	using SyneLin.MPRL;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Connection;
	using SyneLin.WsLib.BaseData;
	using SyneLin.WsLibCssService;
	using PrideZa.Diagnostics;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Media.Media3D;
	using Vector3D = System.Windows.Media.Media3D.Vector3D;
	using Point3D = System.Windows.Media.Media3D.Point3D;

	internal partial class IdeaConProjFactory : IDisposable
	{
		/// <summary>
		/// Emits one solid command per negative added beam whose cross section resolves, followed
		/// by a work plane and a cut pair for each of its cuts; conPoint is subtracted from cut
		/// plane points so they become relative to the connection point.
		/// </summary>
		private void AddSolidMember(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider, Point3D conPoint)
		{
			foreach (BeamDescriptor beam in conDescriptor.AddedBeams)
			{
				// Beams that are not negative objects are skipped and consume no operation ids.
				if (beam.BeamOM.IsNegativeObject)
				{
					// Taken before OperationId advances, so it is this solid's command id plus the
					// offset; later cut commands use it in their BeamByOperationId path.
					int idx = OperationId + 1073741824;
					MaterialDescriptor md = MatProvider.GetSteelMaterial(beam.Material, mprl, MaterialType.csSteel);
					ICrossSection crossSection = null;
					CssDescriptor cd = GetCrossSection(project, CrossSections, beam.CrossSection, md, ref crossSection);
					// When no cross-section descriptor comes back, the whole beam, cuts included,
					// is skipped.
					if (cd != null)
					{
						SolidLibCmd solidLibCmd = new SolidLibCmd(contextProvider);

						SolidData solidData = new SolidData()
						{
							DefineBy = DefineBy.Argument,
							AddedMemberType = AddedMemberType.CrossSection,
							CrossSectionType = $"#{cd.IdeaId}",
							Length = beam.Length,
							AddedMemberLen1 = beam.Length,
							AddedMemberLen2 = 0,
							RotationRx = beam.RotationX,
							MirrorY = false,
							MirrorZ = false
						};

						// Picks the fraction along the reference line where the solid is inserted;
						// any other ConnectedEnd value leaves the SolidData default.
						switch (beam.ConnectedEnd)
						{
							case BeamEnd.eEnd:
								solidData.InsertPointOnRefLine = 1;
								break;

							case BeamEnd.eMid:
								solidData.InsertPointOnRefLine = 0.5;
								break;

							case BeamEnd.eStart:
								solidData.InsertPointOnRefLine = 0;
								break;
						}

						solidData.PlacementDefinition = PlacementDefinitionType.OrientationVector;
						solidData.DirVectX = beam.LcsOriginalMatrix.AxisX.DirectionX;
						solidData.DirVectY = beam.LcsOriginalMatrix.AxisX.DirectionY;
						solidData.DirVectZ = beam.LcsOriginalMatrix.AxisX.DirectionZ;
						solidData.LCSYVectX = beam.LcsOriginalMatrix.AxisY.DirectionX;
						solidData.LCSYVectY = beam.LcsOriginalMatrix.AxisY.DirectionY;
						solidData.LCSYVectZ = beam.LcsOriginalMatrix.AxisY.DirectionZ;
						solidData.LCSZVectX = beam.LcsOriginalMatrix.AxisZ.DirectionX;
						solidData.LCSZVectY = beam.LcsOriginalMatrix.AxisZ.DirectionY;
						solidData.LCSZVectZ = beam.LcsOriginalMatrix.AxisZ.DirectionZ;

						solidData.MirrorY = false;
						solidData.MirrorZ = false;

						// Both mirror flags were reset to false just above, so MirrorY ends equal
						// to the model flag and MirrorZ ends true only for oppositely oriented
						// beams.
						if (beam.BeamOM.MirrorY)
						{
							solidData.MirrorY = true;
						}

						if (beam.IsOpositeOrient)
						{
							solidData.MirrorZ = !solidData.MirrorZ;
						}

						// Centroid shift in local axes, with its sign flipped by the mirrors; e.g.
						// centre of gravity (20, 50) with no mirroring gives (0, -20, -50), and
						// with both mirrors (0, 20, 50).
						Vector3D mov = new Vector3D(0, (solidData.MirrorZ ? 1 : -1) * cd.CenterOfGravity.X, (solidData.MirrorY ? 1 : -1) * cd.CenterOfGravity.Y);   // in LCS coordinates

						solidData.EccentricityBeginX = beam.EccentricityX;
						solidData.EccentricityBeginY = beam.EccentricityY;
						solidData.EccentricityBeginZ = beam.EccentricityZ;
						// The shift is added only when the reference line does not already pass
						// through the centre of gravity; X eccentricity is never shifted.
						if (!beam.BeamOM.RefLineInCenterOfGravity)
						{
							solidData.EccentricityBeginY = beam.EccentricityY + mov.Y;
							solidData.EccentricityBeginZ = beam.EccentricityZ + mov.Z;
						}
						else
						{
							solidData.EccentricityBeginY = beam.EccentricityY;
							solidData.EccentricityBeginZ = beam.EccentricityZ;
						}

						// The same local shift is kept on the beam in global coordinates.
						beam.CentOfGravityOffsetGCS = beam.LcsOriginalMatrix.TransformToGCS(mov);

						solidData.InsertPtX = beam.InsertPoint.X;
						solidData.InsertPtY = beam.InsertPoint.Y;
						solidData.InsertPtZ = beam.InsertPoint.Z;

						LibItemData libData = solidLibCmd.GetDefaultLibData();
						solidLibCmd.FromCM(libData, solidData);

						OpCommandData cmdData = OpCommandData.Default;
						cmdData.Data = libData;
						cmdData.Id = OperationId;
						cmdData.Name = $"{Resources.CmdName_Solid} {CurrentBeamId}";
						cmdData.CommandId = ConnectionCmdTypes.SolidCommandGuid;
						// The command is keyed by the current OperationId, so that id must not
						// already be in use.
						connectionData.OpCommands.Add(OperationId, cmdData);
						// A null or already mapped OriginalModelId keeps the first id.
						if (beam.BeamOM.OriginalModelId != null && !conDescriptor.BeamIdMap.ContainsKey(beam.BeamOM.OriginalModelId))
							conDescriptor.BeamIdMap.Add(beam.BeamOM.OriginalModelId, idx);
						conDescriptor.AllBeamOperationIdMap.Add(idx, beam);
						ideaLogger.LogDebug("Added " + cmdData.Name);

						// Every later command of this beam, and of the next beam, takes a fresh id
						// from here on.
						OperationId++;
						CurrentBeamId++;

						// Cuts are optional; a null or empty list adds nothing more for this beam.
						if (beam.BeamOM.Cuts != null && beam.BeamOM.Cuts.Count() > 0)
						{
							foreach (CutData cutData in beam.BeamOM.Cuts)
							{
								WorkPlaneCmd workPlaneCmd = new WorkPlaneCmd(contextProvider);
								WorkPlaneData workPlaneData = new WorkPlaneData() { Method = WorkPlaneInputMethod.PointAndVector };

								Vector3D normal = new Vector3D(cutData.NormalVector.X, cutData.NormalVector.Y, cutData.NormalVector.Z);
								Point3D pt = new Point3D(cutData.PlanePoint.X, cutData.PlanePoint.Y, cutData.PlanePoint.Z);
								// The work plane point is stored relative to the connection point,
								// then converted back to a point for Plane3D.
								Vector3D planePt = pt - conPoint; // in LCS

								// The normal is also passed through Param1..Param3, as the
								// PointAndVector method expects.
								workPlaneData.Plane = new Plane3D() { PointOnPlane = (Point3D)planePt, NormalVector = normal };
								workPlaneData.Param1 = normal.X;
								workPlaneData.Param2 = normal.Y;
								workPlaneData.Param3 = normal.Z;

								workPlaneData.OperationId = OperationId;
								workPlaneData.Method = WorkPlaneInputMethod.PointAndVector;

								LibItemData workPlaneLibData = workPlaneCmd.GetDefaultLibData();
								workPlaneCmd.FromCM(workPlaneLibData, workPlaneData);

								OpCommandData workPlaneCmdData = OpCommandData.Default;
								workPlaneCmdData.Data = workPlaneLibData;
								workPlaneCmdData.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
								workPlaneCmdData.Id = OperationId;
								workPlaneCmdData.Name = $"Work plane {BeamShorteningInx}";

								connectionData.OpCommands.Add(OperationId, workPlaneCmdData);
								ideaLogger.LogDebug("Added " + workPlaneCmdData.Name);

								// The cut command below takes the next id and refers back to this
								// work plane by workPlaneCmdData.Id.
								OperationId++;

								CI.Geometry3D.Point3D pointStart = beam.StartPoint;
								CI.Geometry3D.Point3D pointEnd = beam.EndPoint;
								// Distances from the plane point to the beam's start and end, kept
								// under the names min and max as they stand.
								double min = (CI.Geometry3D.GeomOperation.ToMediaVector((CI.Geometry3D.GeomOperation.ToIndoPoint3D(pt) as CI.Geometry3D.Point3D) - pointStart)).Length;
								double max = (CI.Geometry3D.GeomOperation.ToMediaVector((CI.Geometry3D.GeomOperation.ToIndoPoint3D(pt) as CI.Geometry3D.Point3D) - pointEnd)).Length;

								CutBeamLibCmd cutLibCmd = new CutBeamLibCmd(contextProvider);
								// The kept part depends on which end the plane is nearer. E.g.
								// with start 0, end 10 and the plane at 8, min = 8 > max = 2,
								// giving MajorPart; at 3, MinorPart.
								CutBeamData cutData2 = new CutBeamData()
								{
									ExtendToPlane = false,
									IsWeld = false,
									CuttingObjectPath = $"WorkPlaneByOperationId({workPlaneCmdData.Id})",
									ModifiedObjectPath = $"BeamByOperationId({idx})",
									CutPartOnMem1 = min > max ? CutPart.MajorPart : CutPart.MinorPart
								};

								LibItemData libData2 = cutLibCmd.GetDefaultLibData();
								cutLibCmd.FromCM(libData2, cutData2);

								OpCommandData cmdData2 = OpCommandData.Default;
								cmdData2.Data = libData2;
								cmdData2.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
								cmdData2.Id = OperationId;
								cmdData2.Name = $"Cut {BeamShorteningInx}";

								connectionData.OpCommands.Add(OperationId, cmdData2);
								ideaLogger.LogDebug("Added " + cmdData2.Name);

								// Each cut uses two ids, so a beam with n cuts advances
								// OperationId by 1 + 2n.
								OperationId++;
								BeamShorteningInx++;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Emits one solid command per negative plate, using the plate's region outline as custom
		/// geometry extruded by its thickness.
		/// </summary>
		private void AddSolidPlate(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider)
		{
			double rotx = 0, roty = 0;
			foreach (PlateDescriptor plateDescription in conDescriptor.Plates)
			{
				if (plateDescription.Plate.IsNegativeObject)
				{
					int idx = OperationId + 1073741824;

					// Derives the plate's two placement angles from its normal; roty is negated
					// before being used both in the matrix and as AngleBeta.
					ConnectedBeamTools.GetAngles(new Vector3D(plateDescription.Plate.AxisZ.X, plateDescription.Plate.AxisZ.Y, plateDescription.Plate.AxisZ.Z), ref rotx, ref roty);
					roty *= -1;

					CI.Geometry3D.Matrix44 m44 = new CI.Geometry3D.Matrix44();

					// The rotation is applied about Y first, then about Z, skipping angles within
					// 1e-9 of zero.
					if (!roty.IsZero(1e-9))
					{
						m44.Rotate(roty, new CI.Geometry3D.Vector3D(0, 1, 0));
					}

					if (!rotx.IsZero(1e-9))
					{
						m44.Rotate(rotx, new CI.Geometry3D.Vector3D(0, 0, 1));
					}

					CI.Geometry3D.Vector3D axisY = new CI.Geometry3D.Vector3D(plateDescription.Plate.AxisY.X, plateDescription.Plate.AxisY.Y, plateDescription.Plate.AxisY.Z);

					// get y axis in lcs of the plate
					CI.Geometry3D.Vector3D yLcs = m44.TransformToLCS(axisY);

					// Angle of the plate's Y axis within the rotated frame, measured from local Y
					// toward local Z.
					double rz = Math.Atan2(yLcs.DirectionZ, yLcs.DirectionY);

					foreach (KeyValuePair<string, CssDescriptor> cs in CrossSections)
					{
						_ = cs.Value;
						break;
					}

					SolidLibCmd solidLibCmd = new SolidLibCmd(contextProvider);
					SolidData solidData = new SolidData() { DefineBy = DefineBy.LCS, AngleAlpha = rotx, AngleBeta = roty };
					// rotation in x covers angle in coord system defined by vectors from LocalX to LocalZ
					solidData.RotationRx = rz - (Math.PI / 2.0);

					// Plate origin relative to the main connection point, which feeds both the
					// coordinate system and the insert point.
					CI.Geometry3D.Vector3D r = (new CI.Geometry3D.Point3D(plateDescription.Plate.Origin.X, plateDescription.Plate.Origin.Y, plateDescription.Plate.Origin.Z) - conDescriptor.MainConnectionPoint);
					// Twelve values in order: origin offset, then the X, Y and Z axis vectors.
					List<double> coordSystem = new List<double>(12) { r.DirectionX, r.DirectionY, r.DirectionZ, plateDescription.Plate.AxisX.X, plateDescription.Plate.AxisX.Y, plateDescription.Plate.AxisX.Z, plateDescription.Plate.AxisY.X, plateDescription.Plate.AxisY.Y, plateDescription.Plate.AxisY.Z, plateDescription.Plate.AxisZ.X, plateDescription.Plate.AxisZ.Y, plateDescription.Plate.AxisZ.Z };
					Region region = PolylineHelper.RegionFromString(plateDescription.Plate.Region);

					solidData.AddedMemberLen1 = plateDescription.Plate.Thickness;
					solidData.CoordSystem = coordSystem;
					solidData.DirVectX = plateDescription.Plate.AxisX.X;
					solidData.DirVectY = plateDescription.Plate.AxisX.Y;
					solidData.DirVectZ = plateDescription.Plate.AxisX.Z;
					solidData.LCSYVectX = plateDescription.Plate.AxisY.X;
					solidData.LCSYVectY = plateDescription.Plate.AxisY.Y;
					solidData.LCSYVectZ = plateDescription.Plate.AxisY.Z;
					solidData.LCSZVectX = plateDescription.Plate.AxisZ.X;
					solidData.LCSZVectY = plateDescription.Plate.AxisZ.Y;
					solidData.LCSZVectZ = plateDescription.Plate.AxisZ.Z;
					solidData.CustomGeometry = region;
					// Placement is by centre of gravity, hence the insert point below lies at
					// mid-thickness.
					solidData.PlacementDefinition = PlacementDefinitionType.CenterOfGravityWithAngle;

					Vector3D offActual = (new Vector3D(plateDescription.Plate.AxisZ.X, plateDescription.Plate.AxisZ.Y, plateDescription.Plate.AxisZ.Z));
					offActual.Normalize();
					// Moves half the thickness along the unit normal; e.g. offset (100, 0, 0),
					// normal (0, 0, 5) and thickness 20 give (100, 0, 10).
					Point3D insertPoint = CI.Geometry3D.GeomOperation.ToMediaPoint(r) + offActual * (plateDescription.Plate.Thickness / 2.0);
					solidData.InsertPtX = insertPoint.X;
					solidData.InsertPtY = insertPoint.Y;
					solidData.InsertPtZ = insertPoint.Z;
					solidData.OriginalModelId = plateDescription.Plate.OriginalModelId;

					LibItemData libData = solidLibCmd.GetDefaultLibData();
					solidLibCmd.FromCM(libData, solidData);

					OpCommandData cmdData = OpCommandData.Default;
					cmdData.Data = libData;
					cmdData.Id = OperationId;
					cmdData.Name = $"{Resources.CmdName_Solid} {CurrentBeamId}";
					cmdData.CommandId = ConnectionCmdTypes.SolidCommandGuid;
					connectionData.OpCommands.Add(OperationId, cmdData);
					// Unlike beams, plates are added without a ContainsKey check.
					conDescriptor.BeamIdMap.Add(plateDescription.Plate.OriginalModelId, idx);
					// Plates are registered with a null descriptor, so readers of this map get
					// null for plate ids.
					conDescriptor.AllBeamOperationIdMap.Add(idx, null);

					this.ideaLogger.LogDebug("Added " + cmdData.Name);

					OperationId++;
					CurrentBeamId++;
				}
			}
		}

		/// <summary>
		/// Formats the diameter scaled by 1000 with no decimals, then the material; e.g. 0.016
		/// gives "16" followed by the material text.
		/// </summary>
		private static string GetBoltAssemblyName(BoltGrid bolt)
		{
			return $"{(bolt.Diameter / 0.001).ToString("F0")} {bolt.Material}";
		}
	}
}
