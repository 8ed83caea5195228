/*
 * Converts one steel beam into an IDEA open-model member and files it against a connection, and
 * this is the only place that beam gets into the model. The beam's handle gives a single id,
 * shared by the polyline, line segment, 1D element and member, so they refer to one another. The
 * beam's offsets, reference axis and coordinate system become the element's eccentricities and the
 * segment's local axes. If a connection is given, the beam is registered there as continuous or
 * ended, based on where the node lies along it. Attached notches are recorded, and shortenings
 * become cuts.
 */
using System.Collections.Generic;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink;

using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Material;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		/// <summary>
		/// The connection may be null, in which case the beam is added without being linked to a
		/// node; isAdded is copied into the beam data unchanged.
		/// </summary>
		public void AddBeam(OpenModel openModel, Beam beam, ConnectionPoint connection, bool isAdded = false)
		{
			Vector3d xAxis, yAxis, zAxis;
			Vector3d refAxisOffset;
			Point3d origin;

			CSStParameter section = AddCrossSection(ref openModel, beam);
			#region Cross-section
			string beamProfileName = beam.ProfName;
			ProfileName beamProfileNameSection = new ProfileName(beamProfileName);
			ProfileType profileType = new ProfileType(beamProfileNameSection);
			#endregion

			#region Model
			Member1D model = new Member1D();
			Member1D member = model;
			long beamID = beam.ObjectId.Handle.Value;
			// The beam's handle, as text, is mapped to the IOM member id that every object created
			// below reuses.
			member.Id = ConversionMemberIdTable.GetIomId(beamID.ToString());
			Member1D beamForElem = model;
			// For member id 7 this gives "1562_7", and the element name built from it below
			// becomes "1565_1562_7".
			string elementID = 1562 + "_" + beamForElem.Id;

			PolyLine3D polyLineM = new PolyLine3D();
			polyLineM.Id = model.Id;
			LineSegment3D lineM = new LineSegment3D();
			lineM.Id = model.Id;
			#region Адрес элемента
			openModel.PolyLine3D.Add(polyLineM);
			openModel.LineSegment3D.Add(lineM);
			#endregion
			Point3d p = beam.StartPoint;
			Point3d pointEnd = beam.EndPoint;
			// The segment's StartPoint is set from the beam's end point and its EndPoint from the
			// beam's start point.
			Point3D endPointIom = GetOrCreatePoint(pointEnd, openModel);
			Point3D startPointIom = GetOrCreatePoint(p, openModel);
			#endregion

			#region IOM
			ReferenceElement pointMRef = new ReferenceElement(endPointIom);
			lineM.StartPoint = pointMRef;
			ReferenceElement pointERef = new ReferenceElement(startPointIom);
			lineM.EndPoint = pointERef;
			List<ReferenceElement> polyPointRefM = polyLineM.Segments;
			polyPointRefM.Add(new ReferenceElement(lineM));
			#endregion

			#region Models
			Element1D elementModel = new Element1D();
			Element1D elementIdea = elementModel;

			int elemID = model.Id;
			elementIdea.Id = elemID;
			Element1D elementModelID = elementModel;
			string elementModelIdString = 1565 + "_" + elementID;
			elementModelID.Name = elementModelIdString;

			Element1D enElemPtr = elementModel;
			ReferenceElement refLocEl2 = new ReferenceElement(lineM);
			enElemPtr.Segment = refLocEl2;
			#endregion

			#region Проверка центральной ли точки
			// If connection is null, or no point matches the node id, this freshly constructed
			// point is what the distance checks below use.
			Point3D nodePointIom = new Point3D();
			foreach (Point3D point in openModel.Point3D)
			{
				Point3D point3 = point;
				if (connection != null && point3.Id == connection.Node.Id)
				{
					nodePointIom = point3;
				}
			}
			// IOM coordinates are in metres; dividing by 1e-3 turns them into the millimetres of
			// the beam's own start and end points.
			Point3d nodePoint = new Point3d(nodePointIom.X / 1e-3, nodePointIom.Y / 1e-3, nodePointIom.Z / 1e-3);

			Point3d pt = beam.StartPoint;
			Vector3d vec = pt.GetVectorTo(nodePoint);
			double distFromStart = vec.GetLength();
			pt = beam.EndPoint;
			double distFromEnd = pt.GetVectorTo(nodePoint).GetLength();
			nodePoint.Dispose();

			double profileTypeX = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth);
			double profileTypeY = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight);
			bool notCentralFlag = false;
			// The beam is treated as running through the node only when the node is more than
			// three times both the profile width and height from each end. With width 200 and
			// height 300, the limit is 900 mm, so a node 1000 mm from the start and 2000 mm from
			// the end makes it continuous.
			if (distFromStart > 3 * profileTypeX && distFromStart > 3 * profileTypeY
					&& distFromEnd > 3 * profileTypeX && distFromEnd > 3 * profileTypeY
						)
			{
				notCentralFlag = true;
			}
			#endregion

			#region Offsets
			double nextPoint = 0.001; //Translation of millimeters into meters
			Vector2d offsets = nextPoint * beam.Offsets;
			double offsetsLength = offsets.GetLength();
			int mirrorSign = 0;
			// A mirrored cross-section flips the sign of the lateral offset only. Offsets of (50,
			// -20) mm give Y 0.05 and Z -0.02, or Y -0.05 if mirrored.
			if (!beam.IsCrossSectionMirrored) { mirrorSign = 1; } else { mirrorSign = -1; }
			if (!Tolerances.IsZero(offsetsLength))
			{
				// Begin and end get the same eccentricity, since the offset applies to the whole
				// beam.
				elementModel.EccentricityBeginY = offsets.x * mirrorSign;
				elementModel.EccentricityEndY = offsets.x * mirrorSign;
				elementModel.EccentricityBeginZ = offsets.y;
				elementModel.EccentricityEndZ = offsets.y;
			}
			#endregion

			Element1D enElemPtr2 = elementModel;
			enElemPtr2.CrossSectionBegin = new ReferenceElement(section.CrossSection);
			Element1D enElemPtr3 = elementModel;
			enElemPtr3.CrossSectionEnd = new ReferenceElement(section.CrossSection);

			#region Matrix
			// The axes are taken at the physical start of the cross-section and copied one
			// component at a time into the segment's local coordinate system.
			beam.PhysCSStart.GetCoordSystem(out origin, out xAxis, out yAxis, out zAxis);
			elementModel.RotationRx = beam.Angle;

			CoordSystemByVector coordSystem = new CoordSystemByVector();
			Vector3D vecX = new Vector3D();
			vecX.X = xAxis.x;
			vecX.Y = xAxis.y;
			vecX.Z = xAxis.z;
			coordSystem.VecX = vecX;
			Vector3D vecY = new Vector3D();
			vecY.X = yAxis.x;
			vecY.Y = yAxis.y;
			vecY.Z = yAxis.z;
			coordSystem.VecY = vecY;
			Vector3D vecZ = new Vector3D();
			vecZ.X = zAxis.x;
			vecZ.Y = zAxis.y;
			vecZ.Z = zAxis.z;
			coordSystem.VecZ = vecZ;
			lineM.LocalCoordinateSystem = coordSystem;
			#endregion

			#region Reference axis
			// The reference-axis offset is subtracted and added on top of any eccentricity already
			// set from the offsets, so this block must run after that one. An offset of (100, 0)
			// mm lowers both Y eccentricities by 0.1.
			double changeDegree = -1.0;

			profileType.GetRefAxisOffset(beam.RefAxis, out refAxisOffset);
			if (!Tolerances.IsZero(refAxisOffset.GetLength()))
			{
				double nearBeamX = nextPoint * refAxisOffset.x * changeDegree;
				double nearBeamY = nextPoint * refAxisOffset.y * changeDegree;
				elementModel.EccentricityBeginY = elementModel.EccentricityBeginY + nearBeamX;
				elementModel.EccentricityEndY = elementModel.EccentricityEndY + nearBeamX;
				elementModel.EccentricityBeginZ = elementModel.EccentricityBeginZ + nearBeamY;
				elementModel.EccentricityEndZ = elementModel.EccentricityEndZ + nearBeamY;
			}
			#endregion

			ReferenceElement modelCrossSection = new ReferenceElement(section.CrossSection);
			elementModel.CrossSectionBegin = modelCrossSection;
			ReferenceElement modelCrossSectionEnd = new ReferenceElement(section.CrossSection);
			elementModel.CrossSectionEnd = modelCrossSectionEnd;

			// The element, the member and the member's link to its element are all added here,
			// after their fields are complete.
			List<Element1D> elements = openModel.Element1D;
			elements.Add(elementModel);
			List<ReferenceElement> polyElementRefSS = model.Elements1D;
			polyElementRefSS.Add(new ReferenceElement(elementModel));
			List<Member1D> members = openModel.Member1D;
			members.Add(model);

			#region ConnectionPart
			if (connection != null)
			{
				ConnectedMember beamMember = new ConnectedMember();
				beamMember.Id = member.Id;
				beamMember.MemberId = new ReferenceElement(member);
				// The flag computed from the node distances decides whether the connection treats
				// this member as passing through.
				beamMember.IsContinuous = notCentralFlag;
				connection.ConnectedMembers.Add(beamMember);
			}
			#endregion

			BeamData data = new BeamData();
			data.Id = member.Id;
			data.Name = beamID.ToString();
			data.IsAdded = isAdded;
			data.MirrorY = false;
			data.RefLineInCenterOfGravity = true;
			data.AutoAddCutByWorkplane = true;
			BeamData beamData = data;

			// Beam data always goes to the last connection entry, which is created if the model
			// has none, and that entry's Beams list is created on first use.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			if (openModel.Connections.Count > 0)
			{
				var temp = openModel.Connections[openModel.Connections.Count - 1].Beams ?? (openModel.Connections[openModel.Connections.Count - 1].Beams = new List<BeamData>());
				temp.Add(beamData);
			}
			#region notching
			// Each attached entity is reopened from its id. Multi-contour notches are collected
			// for the beam, and shortenings are turned into cuts on the beam data.
			IEnumerable<ObjectId> objectsIds = beam.GetAttachedEntities(true);
			List<BeamMultiContourNotch> notches = new List<BeamMultiContourNotch>();

			Point3d beamStartPoint = beam.StartPoint;
			Point3d beamEndPoint = beam.EndPoint;

			foreach (ObjectId objectId in objectsIds)
			{
				FilerObject item = FilerObject.Create(objectId.ToString());
				if (item != null && item.IsKindOf(FilerObject.eObjectType.kBeamMultiContourNotch))
				{
					BeamMultiContourNotch notch = item as BeamMultiContourNotch;
					notches.Add(notch);
				}
				if (item != null && item.IsKindOf(FilerObject.eObjectType.kBeamShortening))
				{
					var objectPointNotch = new Point3d(0.0, 0.0, 0.0);

					// The node's coordinates are looked up again, converted to millimetres, to
					// decide which beam end the connection is at.
					foreach (Point3D point4 in openModel.Point3D)
					{
						Point3D item2 = point4;
						if (item2.Id == connection.Node.Id)
						{
							objectPointNotch = new Point3d(item2.X / 1e-3, item2.Y / 1e-3, item2.Z / 1e-3);
							break;
						}
					}
					double distFromStartNotch = objectPointNotch.DistanceTo(beamEndPoint);
					double distFromEndNotch = objectPointNotch.DistanceTo(beamStartPoint);
					Beam.eEnd pointNotchEnd;
					// When the node is nearer the beam's start point, the start end is used;
					// otherwise the end end. Only shortenings on that end become cuts.
					if (distFromEndNotch < distFromStartNotch)
					{
						pointNotchEnd = Beam.eEnd.kStart;
					}
					else
					{
						pointNotchEnd = Beam.eEnd.kEnd;
					}
					BeamShortening shortening = item as BeamShortening;
					// Any shortening on the far end of the beam is ignored here.
					if (pointNotchEnd == shortening.GetBeamEndID())
					{
						AddCutFromShortening(beamData, shortening);
					}
				}
			}

			if (notches.Count > 0)
			{
				// Notches are stored under the beam's handle value, and only when at least one was
				// found.
				connectionDescriptor.beamsAndNotchesDictionary.Add(beam.ObjectId.Handle.Value, notches);
			}
			// The beam is recorded as added whether or not it had notches.
			connectionDescriptor.beamsAdded.Add(beam);
			#endregion
		}
	}
}
