/*
 * Turns an Advance Steel beam into an open-model member that is registered as an added beam of a
 * connection. AddAddedBeam builds a one-segment polyline, a 1D element and a member that all share
 * one id. The element's eccentricities come from the cardinal point offset plus the profile's
 * local view direction. A BeamData entry is appended to the last connection, and
 * AddCutFromShortening then turns each beam-shortening feature into a cut plane on that entry.
 */
#region using

using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.AdvanceSteel.Extensions;
using PrideZa.Plugin;
#endregion

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		/// <summary>
		/// The id comes from ConversionMemberIdTable, keyed by the beam handle as a string, and is
		/// reused for the polyline, segment, element and BeamData so they line up.
		/// </summary>
		public void AddAddedBeam(SyneLin.OpenModel.OpenModel openModel, Autodesk.AdvanceSteel.Modelling.Beam beam)
		{
			// Called with openModel by ref; its CrossSection is the one referenced at both ends of
			// the element.
			CSStParameter numPara = GetNumerousParameter(ref openModel, beam);

			Autodesk.AdvanceSteel.Profiles.ProfileType profileTypes = beam.GetProfile().Type;
			SyneLin.OpenModel.Model.Member1D oMMember = new SyneLin.OpenModel.Model.Member1D();
			SyneLin.OpenModel.Model.Member1D member = oMMember;
			PrideZa.LinkTools.ConversionIdTable argConversionTable = this.ConversionMemberIdTable;
			long modelObjectId = beam.GetHandle().Value;
			member.Id = argConversionTable.AddId(modelObjectId.ToString());
			string code = "R_BEAM_" + oMMember.Id.ToString();
			PolyLine3D polyline = new SyneLin.OpenModel.Geometry3D.PolyLine3D();
			polyline.Id = oMMember.Id;
			LineSegment3D segment = new LineSegment3D();
			segment.Id = oMMember.Id;
			openModel.PolyLine3D.Add(polyline);
			openModel.LineSegment3D.Add(segment);
			Autodesk.AdvanceSteel.Geometry.Point3d pointStart = beam.GetStartPointWCS();
			Autodesk.AdvanceSteel.Geometry.Point3d pointEnd = beam.GetEndPointWCS();
			// The segment starts at the beam's end point and ends at its start point, so its
			// direction runs from end to start.
			Point3D p1 = conv_Point3d_Point3D(pointEnd,openModel);
			Point3D p2 = conv_Point3d_Point3D(pointStart,openModel);
			segment.StartPoint = new ReferenceElement(p1);
			segment.EndPoint = new ReferenceElement(p2);
			polyline.Segments.Add(new ReferenceElement(segment));
			SyneLin.OpenModel.Model.Element1D element = new SyneLin.OpenModel.Model.Element1D();
			element.Id = oMMember.Id;
			element.Name = "E" + code;
			element.Segment = new ReferenceElement(segment);
			// The offset is multiplied by 0.001, so an offset of (100, -50) gives (0.1, -0.05). Y
			// takes x, negated to -0.1 when CardinalPointsUcs returns true, and Z takes y = -0.05.
			// Both ends get the same values. For a zero-length offset the eccentricities are left
			// unset.
			Autodesk.AdvanceSteel.Geometry.Vector2d vector2d = 0.001 * beam.GetCardinalPointOffset().AsVector();
			double offsetLength = vector2d.length();
			double dirOffsetSign = (beam.CardinalPointsUcs() ? (-1) : 1);
			if (!MathUtils.IsZero(offsetLength))
			{
				element.EccentricityBeginY = vector2d.x * dirOffsetSign;
				element.EccentricityEndY = vector2d.x * dirOffsetSign;
				element.EccentricityBeginZ = vector2d.y;
				element.EccentricityEndZ = vector2d.y;
			}
			element.CrossSectionBegin = new ReferenceElement(numPara.CrossSection);
			element.CrossSectionEnd = new ReferenceElement(numPara.CrossSection);
			Autodesk.AdvanceSteel.Geometry.Point3d insAx1 = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0);
			Autodesk.AdvanceSteel.Geometry.Vector3d axis1 = default(Autodesk.AdvanceSteel.Geometry.Vector3d);
			Autodesk.AdvanceSteel.Geometry.Vector3d axis2 = default(Autodesk.AdvanceSteel.Geometry.Vector3d);
			Autodesk.AdvanceSteel.Geometry.Vector3d normal = default(Autodesk.AdvanceSteel.Geometry.Vector3d);
			// The axes are filled through ref arguments. The insertion point insAx1 is not read
			// afterwards; axis1, axis2 and normal become VecX, VecY and VecZ of the segment's
			// local system.
			Autodesk.AdvanceSteel.CADAccess.Miscellaneous.GetBeamAxisWCS(beam.GetHandle(), ref insAx1, ref axis1, ref axis2, ref normal);

			element.RotationRx = beam.Angle;

			LineSegment3D lineAxis = segment;
			CoordSystemByVector localCoordSys = new CoordSystemByVector();
			CoordSystemByVector coordSystemByVectorClone = localCoordSys;
			Vector3D local_x_Axis = new Vector3D();
			local_x_Axis.X = axis1.x;
			local_x_Axis.Y = axis1.y;
			local_x_Axis.Z = axis1.z;
			coordSystemByVectorClone.VecX = local_x_Axis;
			CoordSystemByVector coordSystemByVectorClone1 = localCoordSys;
			Vector3D local_y_Axis = new Vector3D();
			local_y_Axis.X = axis2.x;
			local_y_Axis.Y = axis2.y;
			local_y_Axis.Z = axis2.z;
			coordSystemByVectorClone1.VecY = local_y_Axis;
			CoordSystemByVector coordSystemByVectorClone2 = localCoordSys;
			Vector3D local_z_Axis = new Vector3D();
			local_z_Axis.X = normal.x;
			local_z_Axis.Y = normal.y;
			local_z_Axis.Z = normal.z;
			coordSystemByVectorClone2.VecZ = local_z_Axis;
			lineAxis.LocalCoordinateSystem = localCoordSys;

			// The view direction is scaled by 0.001, negated and added on top of the cardinal
			// eccentricities. For example, a view direction of (20, 0) adds -0.02 to Y at both
			// ends. A zero-length result adds nothing.
			Autodesk.AdvanceSteel.Geometry.Vector3d viewRotated = new Autodesk.AdvanceSteel.Geometry.Vector3d();
			Autodesk.AdvanceSteel.CADAccess.Profiles.ProfileParameter.GetLocalViewDirection(profileTypes, beam.GetHandle(), out viewRotated);
			double dirSign = -1;

			if (!MathUtils.IsZero(viewRotated.GetLength()))
			{
				double offsetYLoc = 0.001 * viewRotated.x * dirSign;
				double offsetZLoc = 0.001 * viewRotated.y * dirSign;
				element.EccentricityBeginY = element.EccentricityBeginY + offsetYLoc;
				element.EccentricityEndY = element.EccentricityEndY + offsetYLoc;
				element.EccentricityBeginZ = element.EccentricityBeginZ + offsetZLoc;
				element.EccentricityEndZ = element.EccentricityEndZ + offsetZLoc;
			}
			element.CrossSectionBegin = new ReferenceElement(numPara.CrossSection);
			element.CrossSectionEnd = new ReferenceElement(numPara.CrossSection);
			// The element is added to the model before the member that references it.
			openModel.Element1D.Add(element);
			member.Elements1D.Add(new ReferenceElement(element));
			openModel.Member1D.Add(member);

			// IsAdded and AddedMember tie this BeamData to the member just created, and
			// OriginalModelId repeats the handle that was used for the id lookup.
			BeamData beamData = new BeamData();
			beamData.Id = oMMember.Id;
			modelObjectId = beam.GetHandle().Value;
			beamData.OriginalModelId = modelObjectId.ToString();
			beamData.IsAdded = true;
			beamData.AddedMember = new ReferenceElement(member);
			beamData.RefLineInCenterOfGravity = true;
			beamData.MirrorY = false;
			beamData.AutoAddCutByWorkplane = true;
			BeamData data = beamData;

			// This guarantees at least one ConnectionData exists. The beam always goes into the
			// last connection in the list, and that connection's Beams list is created first if it
			// is null.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			List<BeamData> beams = openModel.Connections[openModel.Connections.Count - 1].Beams;
			if (beams == null)
			{
				List<BeamData> newBeams;
				openModel.Connections[openModel.Connections.Count - 1].Beams = (newBeams = new List<BeamData>());
				beams = newBeams;
			}
			beams.Add(data);
			// Features that Create cannot open (null) and features that are not beam shortenings
			// are skipped. Each shortening adds one cut to this beam's data.
			foreach (ObjectId featureId in beam.GetFeatures(true))
			{
				FilerObject obj = FilerObject.Create(featureId);
				if (obj == null || !obj.IsKindOf(FilerObject.eObjectType.kBeamShortening))
					continue;
				var shorten = obj as BeamShortening;
				AddCutFromShortening(data, shorten);
			}
		}

		/// <summary>
		/// The cut plane's normal is the cross product of the shortening's first two axes and is
		/// reversed when the shortening is at the beam's start. The plane point is the base point
		/// scaled by 0.001, so a base point of (1000, 2000, 0) becomes (1, 2, 0). The normal is not
		/// scaled.
		/// </summary>
		private void AddCutFromShortening(BeamData member, Autodesk.AdvanceSteel.Modelling.BeamShortening beamShortening)
		{
			var end = new SyneLin.OpenModel.Connection.CutData();
			beamShortening.CS.GetCoordSystem(out Autodesk.AdvanceSteel.Geometry.Point3d basePoint, out Autodesk.AdvanceSteel.Geometry.Vector3d axis1, out Autodesk.AdvanceSteel.Geometry.Vector3d axis2, out Autodesk.AdvanceSteel.Geometry.Vector3d normal);
			Autodesk.AdvanceSteel.Geometry.Vector3d vector3d = axis1.crossProduct(axis2);
			if (beamShortening.GetEnd() == Autodesk.AdvanceSteel.Modelling.Beam.eEnd.kStart)
			{
				vector3d.reverse();
			}
			System.Windows.Media.Media3D.Vector3D basePointVector = new System.Windows.Media.Media3D.Vector3D(basePoint.x, basePoint.y, basePoint.z);
			basePointVector = basePointVector * 0.001;
			SyneLin.OpenModel.Geometry3D.Point3D planePoint = new SyneLin.OpenModel.Geometry3D.Point3D();
			planePoint.X = basePointVector.X;
			planePoint.Y = basePointVector.Y;
			planePoint.Z = basePointVector.Z;
			end.PlanePoint = planePoint;
			SyneLin.OpenModel.Geometry3D.Vector3D normalVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
			normalVector.X = vector3d.x;
			normalVector.Y = vector3d.y;
			normalVector.Z = vector3d.z;
			end.NormalVector = normalVector;
			// The Cuts list is created on first use, so repeated shortenings accumulate on the
			// same BeamData.
			List<SyneLin.OpenModel.Connection.CutData> cuts = member.Cuts;
			if (cuts == null)
			{
				List<SyneLin.OpenModel.Connection.CutData> newCuts;
				member.Cuts = (newCuts = new List<SyneLin.OpenModel.Connection.CutData>());
				cuts = newCuts;
			}
			cuts.Add(end);
			// The axis values are copied into the cut before delete is called on them; the normal
			// returned by GetCoordSystem is not used.
			axis1.delete();
			axis2.delete();
		}
	}
}
