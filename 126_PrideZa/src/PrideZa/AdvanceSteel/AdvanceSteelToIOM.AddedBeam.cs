/*
 * Converts one Advance Steel beam into open-model objects: a cross-section, a member, a polyline
 * holding one line segment between the converted start and end points, and an element carrying the
 * cross-section, eccentricities and local axes. A BeamData record marking the beam as added is
 * then appended to the last connection in the model. Shortening features on the beam are passed to
 * AddShortenings with that record. The polyline, segment, element, member and BeamData all take
 * the one integer id that ConversionMemberIdTable maps to the beam's long id.
 */
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADLink.Utility;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.ConstructionTypes.Settings;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Element1D = SyneLin.OpenModel.Model.Element1D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.LinkTools;
using NumericExtensions;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		public void AddAddedBeam(OpenModel openModel, Beam beam)
		{
			Vector3d localXdim;
			Vector3d localYdim;
			Vector3d localZdim;
			Vector3d globalTranslation;
			Point3d origin;
			// The model is passed by ref, and the returned parameter's CrossSection is used for
			// both element ends.
			CSStParameter longAxe = this.AddCrossSection(ref openModel, beam);
			string beamProfile = beam.ProfileName;
			ProfileType profileType = ProfileConverter.ConvertToOpenSectionType(ProfileConverter.ConvertProfileToCrossSectionShape(beamProfile));
			Member1D member1D = new Member1D();
			Member1D memberMain = member1D;
			ConversionIdTable conversionIdTableOutput = this.ConversionMemberIdTable;
			long beamId = beam.GetLongId();
			string conversionIdTableInput = beamId.ToString();
			// GetOrAddId keys on the beam's long id as text, so converting the same beam again
			// yields the same integer id.
			int conversectionTableIdTable = conversionIdTableOutput.GetOrAddId(conversionIdTableInput);
			memberMain.Id = conversectionTableIdTable;
			int sectionID = memberMain.Id;
			string beamName = "Added" + sectionID;
			PolyLine3D PolyLine = new PolyLine3D();
			PolyLine.Id = memberMain.Id;
			LineSegment3D gLine = new LineSegment3D();
			LineSegment3D beamLine = gLine;
			int num = memberMain.Id;
			beamLine.Id = num;
			openModel.PolyLine3D.Add(PolyLine);
			List<LineSegment3D> section = openModel.LineSegment3D;
			section.Add(gLine);
			Point3d referencePoint1 = beam.StartPoint;
			Point3d referencePoint2 = beam.EndPoint;
			// The end point is converted before the start point, and the segment's nodes reference
			// the converted points.
			Point3D ip2 = this.ConvertGeometry(referencePoint2, openModel);
			Point3D ipStart = this.ConvertGeometry(referencePoint1, openModel);
			gLine.EndNode = new ReferenceElement(ip2);
			gLine.BeginNode = new ReferenceElement(ipStart);
			PolyLine.Segments.Add(new ReferenceElement(gLine));
			Element1D element1D = new Element1D();
			Element1D member = element1D;
			int elementId = memberMain.Id;
			member.Id = elementId;
			Element1D element1D2 = element1D;
			string name = "Element" + beamName;
			element1D2.Name = name;
			element1D.Segment = new ReferenceElement(gLine);
			Element1D ele = element1D;
			double offsetValueMM = 0.001;
			// Offsets are scaled by 0.001, so offsets (150, -20) become (0.15, -0.02).
			Vector2d rotation = offsetValueMM * beam.Offsets;

			double offsetLength = rotation.GetLength();
			int mirorKoef;
			// Mirroring only flips the sign of the Y eccentricity; the Z eccentricity is
			// unaffected.
			if (beam.Mirror == false)
			{
				mirorKoef = 1;
			}
			else
			{
				mirorKoef = -1;
			}

			// Eccentricities are written only when the scaled offset length is not within
			// tolerance of zero. The offset x goes to Z and y goes to Y, so (0.15, -0.02) on a
			// mirrored beam gives Y = 0.02 and Z = 0.15 at both ends.
			if (!Numerics.tol_eq(offsetLength))
			{
				ele.EccentricityBeginY = rotation.y * mirorKoef;
				ele.EccentricityEndY = rotation.y * mirorKoef;
				ele.EccentricityBeginZ = rotation.x;
				ele.EccentricityEndZ = rotation.x;
			}

			ele.CrossSectionBegin = new ReferenceElement(longAxe.CrossSection);
			ele.CrossSectionEnd = new ReferenceElement(longAxe.CrossSection);
			Matrix3d beamCoordSystem = beam.PhysCSStart;
			// The axes of the beam's physical coordinate system at its start are copied component
			// by component into the segment's local coordinate system.
			beamCoordSystem.GetCoordSystem(out origin, out localXdim, out localYdim, out localZdim);
			ele.RotationRx = beam.Rotation;
			var transformationMatrix = new CoordSystemByVector();
			transformationMatrix.VecX = new Vector3D();
			transformationMatrix.VecX.X = localXdim.x;
			transformationMatrix.VecX.Y = localXdim.y;
			transformationMatrix.VecX.Z = localXdim.z;
			transformationMatrix.VecY = new Vector3D();
			transformationMatrix.VecY.X = localYdim.x;
			transformationMatrix.VecY.Y = localYdim.y;
			transformationMatrix.VecY.Z = localYdim.z;
			transformationMatrix.VecZ = new Vector3D();
			transformationMatrix.VecZ.X = localZdim.x;
			transformationMatrix.VecZ.Y = localZdim.y;
			transformationMatrix.VecZ.Z = localZdim.z;
			gLine.LocalCoordinateSystem = transformationMatrix;
			Beam.eRefAxis referenceAxis = beam.ReferenceAxis;
			// The profile's offset for the beam's reference axis is added on top of any
			// eccentricity set above. It is scaled by 0.001 and negated, with x going to Y and y
			// going to Z, so an offset of (50, 100) adds -0.05 to Y and -0.1 to Z.
			profileType.GetReferenceAxisOffset(referenceAxis, out globalTranslation);
			double globalYTranslationCurvature = -1;
			if (!Numerics.tol_eq(globalTranslation.GetLength()))
			{
				double globalYTranslation = 0.001 * globalTranslation.x * globalYTranslationCurvature;
				double globalZTranslation = 0.001 * globalTranslation.y * globalYTranslationCurvature;
				ele.EccentricityBeginY = ele.EccentricityBeginY + globalYTranslation;
				ele.EccentricityEndY = ele.EccentricityEndY + globalYTranslation;
				ele.EccentricityBeginZ = ele.EccentricityBeginZ + globalZTranslation;
				ele.EccentricityEndZ = ele.EccentricityEndZ + globalZTranslation;
			}

			ele.CrossSectionBegin = new ReferenceElement(longAxe.CrossSection);
			ele.CrossSectionEnd = new ReferenceElement(longAxe.CrossSection);
			// The element is added to the model and referenced by the member, and then the member
			// is added.
			openModel.Element1D.Add(ele);
			memberMain.Elements1D.Add(new ReferenceElement(ele));
			openModel.Member1D.Add(memberMain);
			BeamData member1D1 = new BeamData();
			BeamData conndData = member1D1;
			int beamDataId = memberMain.Id;
			conndData.Id = beamDataId;
			long netBeamId = beam.GetLongId();
			beamId = netBeamId;
			string netBeamIdConverted = beamId.ToString();
			conndData.OriginalModelId = netBeamIdConverted;
			member1D1.IsAdded = true;
			BeamData connectionData = member1D1;
			ReferenceElement referenceElement = new ReferenceElement(memberMain);
			connectionData.AddedMember = referenceElement;
			member1D1.AutoAddCutByWorkplane = true;
			// MirrorY is set false whatever beam.Mirror is, because mirroring is already carried
			// by the sign of the Y eccentricity.
			member1D1.MirrorY = false;
			member1D1.RefLineInCenterOfGravity = true;
			BeamData newBeamData = member1D1;
			// An empty connection is created when there is none, so the beam data always has a
			// target. It always goes to the last connection, whose Beams list is created if null.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}

			List<BeamData> connectionDatas = openModel.Connections[openModel.Connections.Count - 1].Beams ?? (openModel.Connections[openModel.Connections.Count - 1].Beams = new List<BeamData>());
			connectionDatas.Add(newBeamData);
			// Features are read with GetFeatures(true). Null decorated objects and those not of
			// kind kBeamShortening are skipped, and the finally block disposes the enumerator even
			// if AddShortenings throws.
			IEnumerator<ObjectId> enumerator = beam.GetFeatures(true).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ObjectId current = enumerator.Current;
					FilerObject fBeam = DSObject.GetDecoratedClass(current.GetEntity());
					if (fBeam == null || !fBeam.IsKindOf(FilerObject.eObjectType.kBeamShortening))
					{
						continue;
					}

					BeamShortening shortening = fBeam as BeamShortening;
					AddShortenings(newBeamData, shortening);
				}
			}

			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}
	}
}
