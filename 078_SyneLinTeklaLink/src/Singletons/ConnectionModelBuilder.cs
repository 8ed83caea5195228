/*
 * Assembles a ConnectionObject for one node from its connected beams and the parts around it.
 * BuildConnection grows the bounding box around each part that is not in the beam list, sets the
 * connection point, and then exports the beams before the parts. That order matters because member
 * offsets are measured from the connection point, and ExportParts skips anything the beam pass
 * already recorded. The ProcessedObjects, Members and ConnectedBeams collections on the connection
 * are the shared state that stops a part from being exported twice. Bolts, holes, welds and cut
 * planes are collected along the way by the shared helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using CiVector3D = CI.Geometry3D.Vector3D;
using Matrix44 = CI.Geometry3D.Matrix44;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace Singletons
{
	/// <summary>
	/// Builds the connection model of a node from the connected beams and the other parts around it.
	/// </summary>
	internal class ConnectionModelBuilder
	{
		private static readonly string CONNECTING_MEMBER_DISTANCE_PROPERTY = StringResources.GetString(291);
		private static readonly string CONNECTING_MEMBER_WIDTH_PROPERTY = StringResources.GetString(302);
		private static readonly string CONNECTING_MEMBER_ANGLE_PROPERTY = StringResources.GetString(315);
		private const double POINT_EPSILON = 2d;
		internal const double Tolerance = 0.001;

		/// <summary>
		/// These lists are grouped by value type for GetAllReportProperties, so the angle property
		/// is requested as a string, not as a double.
		/// </summary>
		private static readonly ArrayList STRING_REPORT_PROPERTIES = new ArrayList
		{
			CONNECTING_MEMBER_ANGLE_PROPERTY, StringResources.GetString(393)
		};

		private static readonly ArrayList DOUBLE_REPORT_PROPERTIES = new ArrayList
		{
			CONNECTING_MEMBER_DISTANCE_PROPERTY, CONNECTING_MEMBER_WIDTH_PROPERTY
		};

		/// <summary>
		/// Left empty, so no integer report properties are requested.
		/// </summary>
		private static readonly ArrayList INTEGER_REPORT_PROPERTIES = new ArrayList();

		private static IIdeaLogger log =
			LoggingManager.GetLogger(StringResources.GetString(340));

		internal ConnectionObject BuildConnection(Point searchPoint, IList<Beam> beams, IList<Part> partList)
		{
			log.LogDebug(StringResources.GetString(1), null);

			ConnectionObject connection = new ConnectionObject();

			// This set is local and only keeps the beams out of the bounding box; the connection's
			// own ProcessedObjects is filled later by the export passes.
			HashSet<Identifier> processedModelObjects = new HashSet<Identifier>();
			connection.BoundingBox = new BoundingBox3D();

			//process beams
			foreach (Beam beam in beams)
			{
				processedModelObjects.Add(beam.Identifier);
			}
			//process other model objects 
			foreach (Part part in partList)
			{
				if (!processedModelObjects.Contains(part.Identifier))
				{
					Solid solid = part.GetSolid();
					connection.BoundingBox.Add(CIHelper.Export(solid.MinimumPoint)); //Global coordinates
					connection.BoundingBox.Add(CIHelper.Export(solid.MaximumPoint)); //Global coordinates
				}
			}

			// Must be set before the exports, because reference points, distances and offsets are
			// all measured from it.
			connection.ConnectionPoint = searchPoint;

			//
			// export beams
			//
			ExportBeams(beams, connection);

			//
			// export part objects
			//
			ExportParts(partList, connection);

			return connection;
		}

		private static void ExportBeams(IList<Beam> beams, ConnectionObject connection)
		{
			log.LogDebug(StringResources.GetString(66), null);

			foreach (Beam beam in beams)
			{
				// Null entries are tolerated and skipped; a repeated beam is skipped by the
				// ProcessedObjects check, which also keeps Members.Add from throwing on a
				// duplicate key.
				if (beam == null)
				{
					continue;
				}

				if (connection.ProcessedObjects.Contains(beam.Identifier))
				{
					continue;
				}

				MemberReference member = new MemberReference();
				member.Part = beam;
				// The member is fully filled in before it is stored, so ConnectedMembers and
				// Members hold the same finished reference.
				ExportConnectedBeam(connection, beam, ref member);
				connection.ConnectedMembers.Add(member);
				connection.Members.Add(beam.Identifier, member);
				ExportConnectors(beam, connection);
				connection.ProcessedObjects.Add(beam.Identifier);
				connection.ConnectedBeams.Add(beam.Identifier);

				log.LogDebug(string.Format(StringResources.GetString(121), beam.Identifier), null);
			}
		}

		private static void ExportParts(IList<Part> partList, ConnectionObject connection)
		{
			log.LogDebug(StringResources.GetString(192), null);

			foreach (Part part in partList)
			{
				if (connection.ProcessedObjects.Contains(part.Identifier))
				{
					continue;
				}

				Beam beam = part as Beam;
				if (beam != null)
				{
					// A profile counts as a plate only when the library lookup reports it as
					// unknown and the parametric lookup then finds it and reports it as PL.
					string profileName = beam.Profile.ProfileString;
					LibraryProfileItem profileItem = new LibraryProfileItem();
					profileItem.Select(profileName);

					bool isPlate = false;

					if (profileItem.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
					{
						ParametricProfileItem parProfile = new ParametricProfileItem();

						if (parProfile.Select(profileName)
						    && parProfile.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_PL
						   )
						{
							isPlate = true;
						}
					}

					// Connectors are collected for every beam part that passes the filter, whether
					// it ends up as a plate, an other member, or is dropped as a connected beam.
					ExportConnectors(beam, connection);

					if (isPlate)
					{
						connection.Plates.Add(beam);
						connection.ProcessedObjects.Add(part.Identifier);
					}
					else if (!connection.ConnectedBeams.Contains(beam.Identifier))
					{
						// Non-plate beams are not added to ProcessedObjects; the Members key check
						// is what keeps a repeated entry from being exported twice.
						if (!connection.Members.ContainsKey(beam.Identifier))
						{
							MemberReference member = new MemberReference();
							member.Part = beam;
							member.SelectionMode = SelectionMode.Default;
							ExportMember(connection, beam, ref member);
							connection.OtherMembers.Add(member);
							connection.Members.Add(beam.Identifier, member);
						}
					}
				}
				else
				{
					// Parts that are neither beams nor contour plates are ignored.
					ContourPlate plate = part as ContourPlate;
					if (plate != null)
					{
						connection.Plates.Add(plate);
						ExportConnectors(plate, connection);
						connection.ProcessedObjects.Add(part.Identifier);
					}
				}
			}
		}

		private static void ExportConnectors(Part part, ConnectionObject connection)
		{
			ModelObjectEnumerator bolts = part.GetBolts();
			while (bolts.MoveNext())
			{
				BoltGroup bolt = bolts.Current as BoltGroup;
				if (bolt == null)
				{
					continue;
				}

				// A group already stored as a bolt group is skipped. A group with Bolt false is
				// stored as a hole group instead, keyed by its identifier.
				if (connection.BoltGroups.ContainsKey(bolt.Identifier))
				{
					continue;
				}

				if (!bolt.Bolt)
				{
					if (!connection.HoleGroups.ContainsKey(bolt.Identifier))
					{
						connection.HoleGroups.Add(bolt.Identifier, bolt);
					}
				}
				else
				{
					connection.BoltGroups.Add(bolt.Identifier, bolt);
				}
			}

			ModelObjectEnumerator welds = part.GetWelds();
			while (welds.MoveNext())
			{
				BaseWeld weld = welds.Current as BaseWeld;
				if (weld != null && !connection.Welds.ContainsKey(weld.Identifier))
				{
					connection.Welds.Add(weld.Identifier, weld);
				}
			}
		}

		private static void ExportMember(ConnectionObject connection, Beam beam, ref MemberReference member)
		{
			// With true the centre line reflects cuts and fittings, so Length is measured on the
			// cut geometry.
			ArrayList centerLine = beam.GetCenterLine(true);
			Point startPoint = centerLine[0] as Point;
			Point endPoint = centerLine[centerLine.Count - 1] as Point;
			member.Length = Tolerance * new Vector(endPoint - startPoint).GetLength();

			CoordinateSystem coordinateSystem = beam.GetCoordinateSystem();
			member.SelectionMode = SelectionMode.Default;

			Vector axisX = coordinateSystem.AxisX;
			Vector axisY = coordinateSystem.AxisY;
			// This is Y × X, which is the negative of X × Y, and it is used as the local Z
			// direction.
			Vector axisZ = axisY.Cross(axisX);
			member.AxisX = new Vector3D(axisX.X, axisX.Y, axisX.Z);

			double rotationZ = 0.0, rotationY = 0.0;
			GeomOperation.GetAngles(member.AxisX, ref rotationZ, ref rotationY);
			// The Y angle from GetAngles is negated before use, and the same convention is kept in
			// ExportConnectedBeam.
			rotationY *= -1.0;
			member.RotationZ = rotationZ;
			member.RotationY = rotationY;

			Matrix44 transformation = new Matrix44();
			// Rotations within 1e-9 of zero are skipped, leaving the matrix as identity about that
			// axis.
			if (!MathHelper.IsZero(rotationY, 1e-09))
			{
				transformation.Rotate(rotationY, new CiVector3D(0.0, 1.0, 0.0));
			}

			if (!MathHelper.IsZero(rotationZ, 1e-09))
			{
				transformation.Rotate(rotationZ, new CiVector3D(0.0, 0.0, 1.0));
			}

			CiVector3D localZ = new CiVector3D(axisZ.X, axisZ.Y, axisZ.Z);
			CiVector3D rotatedZ = transformation.TransformToLCS(localZ);
			// The roll is the angle of the rotated Z vector in the local Y–Z plane. For example,
			// rotatedZ = (0, 0, 1) gives atan2(1, 0) = π/2.
			double rotationX = Math.Atan2(rotatedZ.DirectionZ, rotatedZ.DirectionY);
			if (!MathHelper.IsZero(rotationX, 1e-09))
			{
				member.RotationX = rotationX;
				transformation.Rotate(rotationX, transformation.AxisX);
			}

			// The scaled offset runs from the connection point to the start point. When it is
			// shorter than 1e-9, Offset is left at its default.
			Vector offset = new Vector(startPoint - connection.ConnectionPoint) * Tolerance;
			member.Transformation = transformation;
			if (!MathHelper.IsZero(offset.GetLength(), 1e-09))
			{
				member.Offset = new Point3D(offset.X, offset.Y, offset.Z);
			}

			ModelObjectEnumerator booleans = beam.GetBooleans();
			ExportCuts(connection, beam, member, coordinateSystem, startPoint, endPoint, booleans);
		}

		private static void ExportConnectedBeam(ConnectionObject connection, Beam beam, ref MemberReference member)
		{
			CoordinateSystem coordinateSystem = beam.GetCoordinateSystem();

			Hashtable reportValues = new Hashtable();
			beam.GetAllReportProperties(STRING_REPORT_PROPERTIES, DOUBLE_REPORT_PROPERTIES, INTEGER_REPORT_PROPERTIES, ref reportValues);

			ArrayList centerLine = beam.GetCenterLine(true);
			Point startPoint = centerLine[0] as Point;
			Point endPoint = centerLine[centerLine.Count - 1] as Point;

			double startDistance = Distance.PointToPoint(connection.ConnectionPoint, startPoint);
			double endDistance = Distance.PointToPoint(connection.ConnectionPoint, endPoint);

			// The unboxing casts need both double properties to be present in reportValues. For
			// example, 150 and 200 give size 200, so the box is extended to the connection point
			// ±200 on each axis.
			double size = Math.Max((double)reportValues[CONNECTING_MEMBER_DISTANCE_PROPERTY], (double)reportValues[CONNECTING_MEMBER_WIDTH_PROPERTY]);
			Vector3D inflation = new Vector3D(size, size, size);
			// The inflation stays in the shared box, so beams exported later are tested against a
			// box that includes every earlier beam's inflation too.
			connection.BoundingBox.Add(CIHelper.Export(connection.ConnectionPoint) - inflation);
			connection.BoundingBox.Add(CIHelper.Export(connection.ConnectionPoint) + inflation);

			if (connection.BoundingBox.RelativePosition(CIHelper.Export(startPoint)) == -1
			    && connection.BoundingBox.RelativePosition(CIHelper.Export(endPoint)) == -1)
			{
				// the node lies between both ends of the beam
				member.SelectionMode = SelectionMode.Alternate;
				member.ReferencePoint = CIHelper.Export(connection.ConnectionPoint);
			}
			else
			{
				// The end nearer the node becomes the reference. For example, start 50 away and
				// end 3000 away gives Default with the start point; equal distances fall through
				// to Extended with the end point.
				if (MathHelper.IsGreater(endDistance, startDistance, 1e-10))
				{
					member.SelectionMode = SelectionMode.Default;
					member.ReferencePoint = CIHelper.Export(startPoint);
				}
				else
				{
					member.SelectionMode = SelectionMode.Extended;
					member.ReferencePoint = CIHelper.Export(endPoint);
				}

				// Cuts are only exported for beams that end at the node; Alternate members get no
				// cut planes.
				ModelObjectEnumerator booleans = beam.GetBooleans();
				ExportCuts(connection, beam, member, coordinateSystem, startPoint, endPoint, booleans);
			}

			ArrayList referenceLine = beam.GetCenterLine(false);
			Point lineStart = referenceLine[0] as Point;
			Point lineEnd = referenceLine[referenceLine.Count - 1] as Point;

			Point originPoint;
			if (member.SelectionMode == SelectionMode.Alternate)
			{
				member.IsContinuous = true;
				// For a continuous member the origin is the foot of the perpendicular from the
				// node onto the reference line.
				originPoint = Projection.PointToLine(connection.ConnectionPoint, new Line(lineStart, lineEnd));
			}
			else if (member.SelectionMode == SelectionMode.Extended)
			{
				originPoint = lineEnd;
			}
			else
			{
				originPoint = lineStart;
			}

			Vector axisX = coordinateSystem.AxisX;
			Vector axisY = coordinateSystem.AxisY;
			Vector axisZ = axisY.Cross(axisX);
			// The original X runs from start to end, so for an Extended member it points toward
			// the node. Flipping X and Z makes it point away from the node, as it does for
			// Default. Y is unchanged, so the frame keeps its handedness.
			if (member.SelectionMode == SelectionMode.Extended)
			{
				member.IsMirrored = true;
				axisX = -1.0 * axisX;
				axisZ = -1.0 * axisZ;
			}

			member.AxisX = new Vector3D(axisX.X, axisX.Y, axisX.Z);

			double rotationZ = 0.0, rotationY = 0.0;
			GeomOperation.GetAngles(member.AxisX, ref rotationZ, ref rotationY);
			rotationY *= -1.0;
			member.RotationZ = rotationZ;
			member.RotationY = rotationY;

			Matrix44 transformation = new Matrix44();
			if (!MathHelper.IsZero(rotationY, 1e-09))
			{
				transformation.Rotate(rotationY, new CiVector3D(0.0, 1.0, 0.0));
			}

			if (!MathHelper.IsZero(rotationZ, 1e-09))
			{
				transformation.Rotate(rotationZ, new CiVector3D(0.0, 0.0, 1.0));
			}

			CiVector3D localZ = new CiVector3D(axisZ.X, axisZ.Y, axisZ.Z);
			CiVector3D rotatedZ = transformation.TransformToLCS(localZ);
			double rotationX = Math.Atan2(rotatedZ.DirectionZ, rotatedZ.DirectionY);
			if (!MathHelper.IsZero(rotationX, 1e-09))
			{
				member.RotationX = rotationX;
				transformation.Rotate(rotationX, transformation.AxisX);
			}

			Vector offset = new Vector(originPoint - connection.ConnectionPoint) * Tolerance;
			member.Transformation = transformation;
			if (!MathHelper.IsZero(offset.GetLength(), 1e-09))
			{
				Point3D localOffset = new Point3D(offset.X, offset.Y, offset.Z);
				// Unlike ExportMember, the offset is stored in the member's local axes. The
				// along-axis component is zeroed for continuous members.
				localOffset = transformation.TransformToLCS(localOffset);
				member.OffsetX = member.IsContinuous ? 0.0 : localOffset.X;
				member.OffsetY = localOffset.Y;
				member.OffsetZ = localOffset.Z;
			}
		}

		private static void ExportCuts(ConnectionObject connection,
			Beam beam,
			MemberReference member,
			CoordinateSystem coordinateSystem,
			Point startPoint,
			Point endPoint,
			ModelObjectEnumerator booleans)
		{
			while (booleans.MoveNext())
			{
				ModelObject modelObject = booleans.Current;

				Fitting fitting = modelObject as Fitting;
				if (fitting != null)
				{
					Tekla.Structures.Model.Plane plane = fitting.Plane;
					Vector normal = Vector.Cross(plane.AxisX, plane.AxisY);
					Vector beamAxis = new Vector(coordinateSystem.AxisX);

					// skip fittings parallel to the beam axis
					if (!MathHelper.IsZero(Math.Abs(Vector.Dot(normal, beamAxis)), 1e-06))
					{
						AddCutPlane(member, startPoint, endPoint, plane);
					}

					continue;
				}

				CutPlane cutPlane = modelObject as CutPlane;
				if (cutPlane != null)
				{
					// Cut planes are passed on with no angle test, unlike fittings.
					AddCutPlane(member, startPoint, endPoint, cutPlane.Plane);
					continue;
				}

				BooleanPart booleanPart = modelObject as BooleanPart;
				// Only boolean cuts are recorded, paired with the beam they cut; other boolean
				// part types are ignored.
				if (booleanPart != null && booleanPart.Type == BooleanPart.BooleanTypeEnum.BOOLEAN_CUT)
				{
					BooleanCutRecord booleanCut = new BooleanCutRecord();
					booleanCut.OperativePart = booleanPart.OperativePart;
					booleanCut.Father = beam;
					connection.BooleanCuts.Add(booleanCut);
				}
			}
		}

		private static void AddCutPlane(MemberReference member, Point startPoint, Point endPoint, Tekla.Structures.Model.Plane plane)
		{
			GeometricPlane geometricPlane = new GeometricPlane(plane.Origin, plane.AxisX, plane.AxisY);
			double startDistance = Distance.PointToPlane(startPoint, geometricPlane);
			double endDistance = Distance.PointToPlane(endPoint, geometricPlane);

			// A plane is kept only when it lies on the end selected by the mode. For example,
			// distances 10 and 3990 make the start nearer, so the plane is kept for Default; a tie
			// counts as the end side and is kept for Extended. Alternate members keep none.
			if (MathHelper.IsLess(Math.Abs(startDistance), Math.Abs(endDistance), 1e-10))
			{
				if (member.SelectionMode == SelectionMode.Default)
				{
					member.CutPlanes.Add(geometricPlane);
				}
			}
			else if (member.SelectionMode == SelectionMode.Extended)
			{
				member.CutPlanes.Add(geometricPlane);
			}
		}
	}
}
