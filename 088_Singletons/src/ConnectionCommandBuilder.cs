/*
 * For each beam of the connection that yields a shortening result, builds a segment command and
 * stores it in consolNode.BeamsData under the current MemberConId, then records the beam handle
 * and any extra shortening handles in cscConnection.BeamConIds. Next, for each BeamShortening
 * listed under that beam's handle, it adds a work-plane operation and then a cut-beam operation to
 * ConnElementsLib under consecutive OperationConId values. The cut operation refers back to both
 * the work plane and the segment by their ConIds. MemberConId and OperationConId are instance
 * counters that carry on across calls, so every key must still be unused in the target
 * dictionaries.
 */
#region using
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using Connections = ConModeler.ConnectionPlugIn;
using Modelling = Autodesk.AdvanceSteel.Modelling;
#endregion

namespace Singletons
{
	internal partial class ConnectionCommandBuilder : System.IDisposable
	{

		/// <summary>
		/// Beams for which CreateBeamShortening returns null get no commands and use up no ConId.
		/// For the others, the BeamShortenings lookup further down has no existence check, so an
		/// entry must exist for that beam's handle.
		/// </summary>
		private void CreateSegmentsForBeams(
				ConnectionModel cscConnection,
				ConModeler.Data.ConDataContract conData,
				ConModeler.Data.ConnData consolNode,
				Connections.IConnectionEditorContextProvider context = null)
		{
			Point3D center_point = cscConnection.PointInAs3d();
			// Passed by ref to GetBeamName and kept across all beams, so naming can advance over
			// the whole loop rather than restart per beam.
			int nameIndex = 0;
			// Declared once and reused as ref outputs of GetCoordSystem for every shortening
			// plane.
			Autodesk.AdvanceSteel.Geometry.Point3d origin = default;
			Autodesk.AdvanceSteel.Geometry.Vector3d xAxis = default;
			Autodesk.AdvanceSteel.Geometry.Vector3d yAxis = default;
			Autodesk.AdvanceSteel.Geometry.Vector3d zAxis = default;

			foreach (ConnectionItem beam in cscConnection.Beams)
			{
				Modelling.Beam myBeam = beam.Beam;
				PartKind partKind = m_profileConverter.GetPartKind(myBeam.ProfileName, SyneLin.WsLibCssService.MaterialType.Steel);

				GALVENO.StructModel.Libraries.CrossSection.ICrossSection beamCrossSection = null;
				List<long> beamShorteningBeams = null;

				// The two ref arguments are outputs: the cross section later decides the
				// tapered-end flag, and the handle list feeds the extra BeamConIds entries.
				ConnectionResult shorteningResult = CreateBeamShortening(cscConnection, m_beamShorteningRules, conData, m_beamCrossSectionConverter, myBeam, partKind, ref beamCrossSection, ref beamShorteningBeams);
				if (shorteningResult != null)
				{
					ConModeler.ConnectionPlugIn.BeamData addBeamCmdGuid = new ConModeler.ConnectionPlugIn.BeamData();
					addBeamCmdGuid.DisplayName = string.Format(ResourceStringLookup.GetString(609), GetBeamName(myBeam, ref nameIndex), MemberConId);
					addBeamCmdGuid.ConId = MemberConId;
					// Only the segment built while the counter equals 1 is marked as the control
					// component.
					if (MemberConId == 1)
					{
						addBeamCmdGuid.IsControlComponent = true;
					}
					addBeamCmdGuid.CmdTypeId = SyneLin.Connections.ConnectionCmdTypes.CreateSegmentCommandGuid;
					ConModeler.ConnectionPlugIn.SegmentLibCmd createSegmentCmd = new ConModeler.ConnectionPlugIn.SegmentLibCmd(context);

					SyneLin.Connections.Data.CreateSegmentCommandData createSegmentData = new SyneLin.Connections.Data.CreateSegmentCommandData()
					{
						CutBeamId = GetHandleAsLongInt(myBeam).ToString() + GetHandle(myBeam),
						PercentageLenght = 5d,
					};
					createSegmentData.Name = ResourceStringLookup.GetString(530) + shorteningResult.Index.ToString();

					// A member start places the beam point at 0.5; every other case uses 0.
					if (beam.IsMemberStart)
					{
						createSegmentData.BeamPointPosition = 0.5;//oznaèuje zaèátek
					}
					else
					{
						createSegmentData.BeamPointPosition = 0;
					}

					createSegmentData.IsStart = beam.IsStart;
					createSegmentData.End = beam.IsEnd;
					createSegmentData.EndBy = beam.EndBy;

					if (beamCrossSection != null)
					{
						if (beamCrossSection.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.TAPERED_FLANGES)
						{
							createSegmentData.BeamEnd = SyneLin.Connections.Model.BeamSegmentEndFlags.TaperedSection;
						}

					}
					createSegmentData.IsBracingSegment = false;

					// A non-brace is the reference beam unless it sits at the member end, where
					// the flag is inverted, so a brace at the member end becomes the reference.
					createSegmentData.IsReferenceBeam = !Conversions.IsBrace(myBeam);
					if (beam.IsMemberEnd)
					{
						createSegmentData.IsReferenceBeam = !createSegmentData.IsReferenceBeam;  //brace as reference beam
					}

					// The offset has x = 0, y = ±direction.X (sign from IsReferenceBeam) and z =
					// ±direction.Y (sign from IsStart). For a direction of (0.2, 0.3) it is (0,
					// 0.2, 0.3) for a reference start and (0, -0.2, -0.3) for a non-reference end.
					// The shifted BeamPoint is written back into the ConnectionItem.
					var beamPointPorigin = 0.0;
					double referenceSign = (createSegmentData.IsReferenceBeam ? 1 : -1);
					Vector direction = shorteningResult.Direction;
					double sweepY = referenceSign * direction.X;
					double startSign = (createSegmentData.IsStart ? 1 : -1);
					direction = shorteningResult.Direction;
					Vector3D vector = new Vector3D(beamPointPorigin, sweepY, startSign * direction.Y);

					createSegmentData.VerticalRotation = createSegmentData.RotationAngle = beam.Rotation;
					createSegmentData.HorizontalRotation = createSegmentData.Inclination = beam.Inclination;
					beam.BeamPoint = beam.BeamPoint + vector;

					SyneLin.WsLib.LibItemData segmentItem = createSegmentCmd.CreateItem();
					createSegmentCmd.SetItemParams(segmentItem, createSegmentData, null);
					addBeamCmdGuid.SetRunningCmdID(segmentItem);
					addBeamCmdGuid.ConId = MemberConId;
					addBeamCmdGuid.DisplayName = string.Format(ResourceStringLookup.GetString(594), GetDefaultBeamName(), MemberConId);
					// MemberConId is the key in three dictionaries, so it must still be unused
					// here; Add throws on a duplicate key. A beam handle already claimed through an
					// earlier shortening list is remapped to its own segment in BeamConIds.
					consolNode.BeamsData.Add(MemberConId, addBeamCmdGuid);
					cscConnection.BeamConIds[GetHandleAsLongInt(myBeam)] = MemberConId;
					cscConnection.ConIdItems.Add(MemberConId, beam);

					// Extra handles are only added when unmapped, so a handle keeps the first
					// segment that claimed it.
					if (beamShorteningBeams != null)
					{
						foreach (long beamId in beamShorteningBeams)
						{
							if (!cscConnection.BeamConIds.ContainsKey(beamId))
							{
								cscConnection.BeamConIds.Add(beamId, MemberConId);
							}
						}
					}
					// Incremented only after all three maps have used the value.
					MemberConId++;

					// Counts from 1 so that only the first cut of a beam gets Check set.
					int shorteningIndex = 0;
					foreach (Modelling.BeamShortening beamShorteningItem in cscConnection.BeamShortenings[GetHandleAsLongInt(myBeam)])
					{
						shorteningIndex++;
						ConModeler.ConnectionPlugIn.WorkPlaneCmd workPlaneCmd = new ConModeler.ConnectionPlugIn.WorkPlaneCmd(context);

						SyneLin.Connections.Data.WorkPlaneData input = new SyneLin.Connections.Data.WorkPlaneData()
						{
							InputMethod = SyneLin.Connections.Data.WorkPlaneInputMethod.AlignPlane
						};

						beamShorteningItem.DefinitionPlane.GetCoordSystem(ref origin, ref xAxis, ref yAxis, ref zAxis);
						// The plane normal is the cross product of the plane's x and y axes.
						Autodesk.AdvanceSteel.Geometry.Vector3d normal = xAxis.CrossProduct(yAxis);
						// The origin is made relative to the connection point and multiplied by
						// 0.001, so an origin 1500 from the centre along one axis becomes 1.5.
						Vector3D offset = new Point3D(origin.x, origin.y, origin.z) - center_point;
						offset = offset * 0.001;

						input.Plane = new CI.Geometry3D.Plane3D()
						{
							Origin = (Point3D)offset,
							Normal = new Vector3D(normal.x, normal.y, normal.z)
						};
						input.NormalX = normal.x;
						input.NormalY = normal.y;
						input.NormalZ = normal.z;
						input.ConId = OperationConId;
						input.InputMethod = SyneLin.Connections.Data.WorkPlaneInputMethod.AlignPlane;

						SyneLin.WsLib.LibItemData workPlaneItem = workPlaneCmd.CreateItem();
						workPlaneCmd.SetItemParams(workPlaneItem, input, null);
						ConModeler.ConnectionPlugIn.OpCommandData workPlaneOp = new ConModeler.ConnectionPlugIn.OpCommandData();
						workPlaneOp.SetRunningCmdID(workPlaneItem);
						workPlaneOp.CmdTypeId = SyneLin.Connections.ConnectionCmdTypes.WorkPlaneCommandGuid;
						workPlaneOp.ConId = OperationConId;
						workPlaneOp.DisplayName = string.Format(ResourceStringLookup.GetString(624), OperationConId);
						// The work plane must be added and its ConId taken before the counter
						// moves, because the cut's DisplayName2 quotes it. If OperationConId is 7,
						// the plane gets 7, the cut gets 8 and the next shortening starts at 9.
						consolNode.ConnElementsLib.Add(OperationConId, workPlaneOp);
						OperationConId++;

						ConModeler.ConnectionPlugIn.CutBeamLibCmd cutBeamCmd = new ConModeler.ConnectionPlugIn.CutBeamLibCmd(context);
						// DisplayName3 links each cut to the segment's ConId, captured before
						// MemberConId was incremented.
						SyneLin.Connections.Data.CutBeamData cutBeamData = new SyneLin.Connections.Data.CutBeamData()
						{
							Check = shorteningIndex == 1,
							Preselect = false,
							DisplayName2 = string.Format(ResourceStringLookup.GetString(653), workPlaneOp.ConId),
							DisplayName3 = string.Format(ResourceStringLookup.GetString(708), addBeamCmdGuid.ConId)
						};
						SyneLin.WsLib.LibItemData cutBeamItem = cutBeamCmd.CreateItem();
						cutBeamCmd.SetItemParams(cutBeamItem, cutBeamData, null);
						ConModeler.ConnectionPlugIn.OpCommandData cutBeamOp = new ConModeler.ConnectionPlugIn.OpCommandData();
						cutBeamOp.SetRunningCmdID(cutBeamItem);
						cutBeamOp.CmdTypeId = SyneLin.Connections.ConnectionCmdTypes.CutBeamCommandGuid;
						cutBeamOp.ConId = OperationConId;
						cutBeamOp.DisplayName = string.Format(ResourceStringLookup.GetString(753), OperationConId);
						consolNode.ConnElementsLib.Add(OperationConId, cutBeamOp);
						OperationConId++;
					}
				}
			}
		}
	}
}
