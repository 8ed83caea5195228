/*
 * Translates one Advance Steel beam into open-model objects for a connection: a line segment and
 * polyline for its axis, an Element1D carrying eccentricities, local axes and cross-section, a
 * Member1D that owns the element, and a BeamData entry in the last ConnectionData. The id comes
 * from the beam handle, so all of these objects share one id. The connection node's coordinates,
 * scaled by 1000, are compared with the beam ends to decide whether the member runs continuously
 * through the node and which shortening feature applies. Multi-contour notches found among the
 * beam's features are stored in _plateCollection under the beam handle, and the beam is appended
 * to _beams; both are class-level state.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.LinkTools;
using System;
using System.Collections.Generic;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		/// <summary>
		/// Adds a Beam to the connection.
		/// </summary>
		public void AddBeam(OpenModel openModel, Beam beam, ConnectionPoint connection, bool isAdded = false)
		{
			// Declaration of work variables
			Vector3d dz = default(Vector3d), dy = default(Vector3d), dx = default(Vector3d), dir3dz = default(Vector3d);
			// ptBeamStart and dx, dy, dz are filled by GetCoordSystem from the beam matrix further
			// down; dir3dz receives the profile deviation for the reference axis.
			Point3d ptBeamStart = default(Point3d);

			// Node coordinates are divided by this value, which multiplies them by 1000, before
			// distances are measured against the beam end points.
			double offset = 0.001; // because of arithmetical precision. 1mm should be enough

			// In first step we define visible beam 
			CSStParameter csParam = GetCSStParameter(ref openModel, beam);
			CSStParameter executionParams = csParam;

			// get profile of the beam
			String profName = beam.ProfName;
			ProfileName profileName = new ProfileName(profName);
			ProfileType profileType = new ProfileType(profileName);

			Member1D membBeam = new Member1D();
			Member1D member1DBeam = membBeam;

			long beamHandle = beam.Database2().Handle;
			// The same id is reused for the polyline, segment, element, connected member and beam
			// data, which ties them together in the model.
			int beamAddedID = ConversionMemberIdTable.GetIdeaIdFromExternalId(beamHandle.ToString());
			member1DBeam.Id = beamAddedID;

			// For example, id 7 gives "M7", and the element below is then named "LM7".
			string member1DBeamName = "M" + member1DBeam.Id.ToString();
			PolyLine3D beamAxis3Dbeam = new PolyLine3D();
			PolyLine3D polyLine3D = beamAxis3Dbeam;
			polyLine3D.Id = member1DBeam.Id;

			LineSegment3D lsSaegment3DBeam = new LineSegment3D();
			LineSegment3D sect = lsSaegment3DBeam;
			sect.Id = member1DBeam.Id;

			// add Element to Open Model
			openModel.PolyLine3D.Add(beamAxis3Dbeam);
			openModel.LineSegment3D.Add(lsSaegment3DBeam);

			Point3d point3d3DCstmrEnd = beam.EndPoint;
			Point3d ptPt3DCstmrStart = beam.StartPoint;
			// The local names are crossed: the point from beam.EndPoint becomes the segment's
			// EndPoint and the one from beam.StartPoint its StartPoint, so the segment runs in the
			// beam's own direction.
			Point3D pt3DCstmerStart = GetIOMPoint3DFromPoint3d(point3d3DCstmrEnd, openModel);
			Point3D pt3DCstmerEnd = GetIOMPoint3DFromPoint3d(ptPt3DCstmrStart, openModel);

			// connect new element to the geometry
			sect.EndPoint = new ReferenceElement(pt3DCstmerStart);
			sect.StartPoint = new ReferenceElement(pt3DCstmerEnd);
			beamAxis3Dbeam.Segments.Add(new ReferenceElement(sect));

			// add element 
			Element1D newElement = new Element1D();
			// element1D, element1D1, element1D2 and newElement all refer to the same Element1D, so
			// settings made through any of them accumulate on one element.
			Element1D element1D = newElement;
			element1D.Id = member1DBeam.Id;

			Element1D element1D1 = newElement;
			String elem1DName = "L" + member1DBeamName;
			element1D1.Name = elem1DName;

			Element1D element1D2 = newElement;
			ReferenceElement line3DRef = new ReferenceElement(sect);
			element1D2.Segment = line3DRef;

			// use visible beam as reference
			Point3D originJP = new Point3D();

			// If several points match the node, the last one wins; if none matches, originJP keeps
			// the values of a new Point3D.
			foreach (Point3D pt3D in openModel.Point3D)
			{
				if (pt3D.Id == connection.Node.Id)
				{
					originJP = pt3D;
				}
			}

			// because of arithmetical precision.
			double x = originJP.X / offset;
			double y = originJP.Y / offset;
			double z = originJP.Z / offset;

			// For example, a node at X = 2.5 becomes 2500 here.
			Point3d ptOfBeam = new Point3d(x, y, z);

			Vector3d shortenBeamStart2 = GeometryCalculationHelper.GetVectorFromPoints(beam.StartPoint, ptOfBeam);

			double shortenBeamStart = shortenBeamStart2.Length;

			Vector3d shortenBeamEnd = GeometryCalculationHelper.GetVectorFromPoints(beam.EndPoint, ptOfBeam);

			double startShortDist = shortenBeamStart;
			double endBeamShortDist = shortenBeamEnd.Length;

			ptOfBeam.Dispose();

			double profsec = profileType.GetOutsideDimension(ProfileType.eCommonData.kHeight);
			double profsec2 = profileType.GetOutsideDimension(ProfileType.eCommonData.kWidth);

			// between 3 * flange and 3 * web of the profile is the gap where we don't do shortening (beacause of the analysability of the model)

			bool isVerticalBeam = false;
			// True only when the node is more than three times both the height and the width away
			// from both ends. Example: height 300 and width 150 require both distances above 900,
			// so ends 500 and 4000 from the node leave it false. The flag becomes IsContinuous of
			// the connected member.
			if (startShortDist > 3 * profsec && startShortDist > 3 * profsec2 && endBeamShortDist > 3 * profsec && endBeamShortDist > 3 * profsec2)
			{
				isVerticalBeam = true;
			};

			double offset2 = 0.001;

			// Offsets are scaled by 0.001, and the horizontal one changes sign when IsToward is
			// set. Example: offsets (100, 50) with IsToward true give Y eccentricity -0.1 and Z
			// eccentricity 0.05 at both ends.
			Vector2d dirVector = offset2 * beam.Offsets;
			Vector2d dirVector2 = dirVector;
			double dirLength = dirVector2.Length;
			bool vysW = beam.IsToward;
			int vysok = vysW ? -1 : 1;

			if (!dirLength.IsCloseToZero())
			{
				element1D.EccentricityBeginY = (dirVector2.X * vysok);
				element1D.EccentricityEndY = (dirVector2.X * vysok);
				element1D.EccentricityBeginZ = dirVector2.Y;
				element1D.EccentricityEndZ = dirVector2.Y;
			}

			newElement.CrossSectionBegin = new ReferenceElement(executionParams.ExecutionParam);
			newElement.CrossSectionEnd = new ReferenceElement(executionParams.ExecutionParam);

			// Create here the coordinates system 
			Matrix3d matrix3dVector = beam.Matrix;
			// The matrix yields the beam's origin and local X, Y and Z axes; the axes are copied
			// onto the segment's local coordinate system, while beam.Angle is kept separately as
			// the element rotation.
			matrix3dVector.GetCoordSystem(out ptBeamStart, out dx, out dy, out dz);

			newElement.RotationRx = beam.Angle;

			LineSegment3D segment2 = lsSaegment3DBeam;
			CoordSystemByVector csByVector = new CoordSystemByVector();
			Vector3D vec3DX = new Vector3D();
			vec3DX.X = dx.X;
			vec3DX.Y = dx.Y;
			vec3DX.Z = dx.Z;

			Vector3D vec3DY = new Vector3D();
			vec3DY.X = dy.X;
			vec3DY.Y = dy.Y;
			vec3DY.Z = dy.Z;

			Vector3D vec3DZ = new Vector3D();
			vec3DZ.X = dz.X;
			vec3DZ.Y = dz.Y;
			vec3DZ.Z = dz.Z;

			csByVector.VecX = vec3DX;
			csByVector.VecY = vec3DY;
			csByVector.VecZ = vec3DZ;

			segment2.LocalCoordinateSystem = csByVector;
			double invertRotation = -1;

			Beam.eRefAxis refAxis = beam.RefAxis;
			// When the deviation is non-zero, it is scaled by 0.001, negated and added on top of
			// the offset eccentricities. Example: a deviation of (0, 150) adds -0.15 to both Z
			// eccentricities.
			profileType.GetDeviationByRefAxis(refAxis, ref dir3dz);

			bool isDeviationZero = dir3dz.Length.IsCloseToZero();

			if (isDeviationZero == false)
			{
				double xx = 0.001;
				double devX = dir3dz.X;
				double shiftY = xx * devX * invertRotation;
				double yy = 0.001;
				double devY = dir3dz.Y;
				double shiftZ = yy * devY * invertRotation;
				newElement.EccentricityBeginY = newElement.EccentricityBeginY + shiftY;
				newElement.EccentricityEndY = newElement.EccentricityEndY + shiftY;
				newElement.EccentricityBeginZ = newElement.EccentricityBeginZ + shiftZ;
				newElement.EccentricityEndZ = newElement.EccentricityEndZ + shiftZ;
			}

			element1D1.CrossSectionBegin = new ReferenceElement(executionParams.ExecutionParam);
			element1D1.CrossSectionEnd = new ReferenceElement(executionParams.ExecutionParam);

			// Add new created element to the whole structure
			openModel.Element1D.Add(element1D1);
			// The member references the element, and the member itself is added to the model only
			// after the element.
			List<ReferenceElement> reference = member1DBeam.Elements1D;
			ReferenceElement e2 = new ReferenceElement(element1D1);
			reference.Add(e2);

			List<Member1D> member1DList = openModel.Member1D;
			member1DList.Add(member1DBeam);

			// Without a connection, the member is still added to the model but is not listed as a
			// connected member.
			if (connection != null)
			{
				ConnectedMember connectedMember = new ConnectedMember();
				connectedMember.Id = member1DBeam.Id;
				connectedMember.MemberId = new ReferenceElement(member1DBeam);
				connectedMember.IsContinuous = isVerticalBeam;
				ConnectedMember new1DConnectingMember = connectedMember;

				List<ConnectedMember> members = connection.ConnectedMembers;
				members.Add(new1DConnectingMember);
			}

			// Now is place to save the whole thing to IOM
			BeamData beamData = new BeamData();
			BeamData beamJ = beamData;
			beamJ.Id = member1DBeam.Id;

			BeamData beamDat = beamData;
			long handleBeam = beam.Database2().Handle;
			beamDat.OriginalModelId = handleBeam.ToString();

			// Every beam added here is flagged as a main member of main material; only IsAdded
			// depends on the caller.
			beamJ.IsAdded = isAdded;
			beamJ.IsMember = false;
			beamJ.IsMainMember = true;
			beamJ.IsMainMaterial = true;

			List<ConnectionData> connectionCollection = openModel.Connections;
			// Guarantees that a ConnectionData exists, so the following block always runs and the
			// beam lands in the last ConnectionData of the list.
			if (connectionCollection.Count == 0)
			{
				// there is no connection inside this openModel
				// Save default connection
				List<ConnectionData> connectionData = openModel.Connections;
				ConnectionData connectionDa = new ConnectionData();
				connectionData.Add(connectionDa);
			}

			// If there are prepared at least one connection data
			if (openModel.Connections.Count > 0)
			{
				// We work with last connection
				ConnectionData connectionD2 = openModel.Connections[openModel.Connections.Count - 1];
				List<BeamData> beams = connectionD2.Beams;
				// A ConnectionData may hold a null Beams list; a new list is attached before the
				// beam is added.
				if (beams == null)
				{
					List<ConnectionData> connectionDatas = openModel.Connections;
					ConnectionData connectionDa = connectionDatas[openModel.Connections.Count - 1];
					beams = new List<BeamData>();
					connectionDa.Beams = beams;
				}
				beams.Add(beamJ);
			}

			// find safety plates
			IEnumerable<ObjectId> sub_entities = beam.GetFeatures(true);
			List<BeamMultiContourNotch> contourNotchCollection = new List<BeamMultiContourNotch>();

			Point3d startPoint = beam.StartPoint;
			Point3d destPt = beam.EndPoint;

			foreach (ObjectId plateId in sub_entities)
			{
				// get the filer object of the contour notch

				string contourId = DBObjectExtensions.GetHandle(plateId);

				FilerObject filerObject = FilerObject.GetFilerObjectByHandle(contourId);
				FilerObject filerObjectContour = filerObject;

				if (filerObjectContour != null && filerObjectContour.IsKindOf(FilerObject.eObjectType.kBeamMultiContourNotch))
				{
					BeamMultiContourNotch beamPlate = filerObjectContour as BeamMultiContourNotch;
					contourNotchCollection.Add(beamPlate);
				}

				// check if beam is shortened
				if (filerObjectContour != null && filerObjectContour.IsKindOf(FilerObject.eObjectType.kBeamShortening))
				{
					// If no model point matches the node, distances are measured from (0, 0, 0).
					Point3d beamStart = new Point3d(0, 0, 0);

					foreach (Point3D p in openModel.Point3D)
					{
						if (p.Id == connection.Node.Id)
						{
							beamStart = new Point3d(p.X / offset, p.Y / offset, p.Z / offset);
							break;
						}
					}
					// get the distance between the connection node and the start and end point of the beam
					double startBeamDist = beamStart.DistanceTo(startPoint);

					double endBeamDist = beamStart.DistanceTo(destPt);

					// set the end of beam to be shortened
					Beam.eEnd whichEndShort;
					// Picks the end nearer to the node: the start when the end point lies farther
					// away by more than 1e-10, otherwise the end, which also covers equal
					// distances. Example: start 200 and end 3000 from the node gives kStart.
					if (endBeamDist.IsGreater(startBeamDist, 1e-10))
					{
						whichEndShort = Beam.eEnd.kStart;
					}
					else
					{
						whichEndShort = Beam.eEnd.kEnd;
					};

					BeamShortening short_plates = filerObjectContour as BeamShortening;

					// Only a shortening at the end nearest the connection is passed on with this
					// beam's data; shortenings at the far end are ignored.
					if (whichEndShort == short_plates.ShortEnd)
					{
						FirstStepSCHWEISS_02(beamData, short_plates);
					}
				}
			}

			// add safety plates to the global list 
			if (contourNotchCollection.Count > 0)
			{
				// Any list already stored for the same handle is replaced; a beam without notches
				// leaves the collection untouched.
				_plateCollection[beam.Database2().Handle] = contourNotchCollection;
			}

			_beams.Add(beam);
		}
	}
}
