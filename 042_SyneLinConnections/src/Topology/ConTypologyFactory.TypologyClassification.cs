/*
 * Classifies a connection's topology by picking a primary member from the connected beams and
 * building a local frame from it. The frame's first axis follows the primary line direction, its
 * second is one of the primary member's half-axes, and its third is their cross product, with the
 * sign chosen by scoring. The remaining members are then numbered by their position in that frame.
 * Each member records its cross-section class, continuity, member type and connection direction.
 * The primary member, the other members, the transform matrix and the ordered records are kept in
 * instance fields, so each call replaces them.
 */
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Topology
{
	using Media3D = System.Windows.Media.Media3D;
	using Vector = CI.Geometry3D.Vector3D;

	public partial class ConTypologyFactory
	{
		/// <summary>
		/// Returns an empty ConTypology when no beam passes the filter. A null filter keeps every
		/// non-null beam; otherwise only beams whose Id is listed are kept.
		/// </summary>
		public ConTypology ClassifyTypology(IConnectionModel model, IEnumerable<int> filter)
		{
			logger.LogDebug("Classifying connection typology...");
			ConTypology result = new ConTypology();

			var parallelBeams = (filter == null
				? model.ConnectedBeams.Where(beam => beam != null)
				: model.ConnectedBeams.Where(beam => beam != null && filter.Contains(beam.Id)))
					.Select(beam => new ClassifiedBeam(beam)).ToArray();

			// FindClosestBeam is called only on a non-empty set. An empty set leaves the primary
			// field null and ends the call early, without touching the other fields.
			classifiedBeam = parallelBeams.Length != 0 ? FindClosestBeam(parallelBeams) : null;
			if (classifiedBeam == null)
			{
				logger.LogInformation("No primary beam detected.");
				return result;
			}

			beams = parallelBeams.Where(beam => beam != classifiedBeam).ToList();
			classifiedBeam.Classification = BuildCssData(classifiedBeam.Beam);
			beams?.ForEach(beam => beam.Classification = BuildCssData(beam.Beam));

			double alpha = Tools.GetAngle(Tools.GetVector(classifiedBeam.Segments[0].StartPoint, classifiedBeam.Segments[0].EndPoint), new Vector(0d, 0d, 1d));
			// Folds angles above 90° and up to 180° to their supplement, so a primary axis at 120°
			// from global Z is stored as 60°. Reversing the axis therefore does not change the
			// stored angle.
			if (Tools.IsGreater(alpha, Math.PI / 2, 1e-10) && Tools.IsLesserOrEqual(alpha, Math.PI, 1e-10)) alpha = Math.PI - alpha;
			alpha = Tools.Round(alpha, tenDegrees, "");

			BuildTypology(classifiedBeam, beams);

			var line = classifiedBeam.Beam.Line;
			var vct = line.Direction;
			vct.Normalize();

			// A plane through the origin whose normal is the primary line direction. Its normal
			// sorts the other beams, and the beams' directions are projected onto it.
			var catalogTransformPlan = new Plane3D();
			catalogTransformPlan.SetPoint(new Media3D.Point3D(0d, 0d, 0d));
			catalogTransformPlan.Normal = vct;
			var catalogTransform = catalogTransformPlan;

			List<ClassifiedBeam> secAxesList = new List<ClassifiedBeam>();
			List<ClassifiedBeam> primE1AxesList = new List<ClassifiedBeam>();
			List<ClassifiedBeam> primE2AxesList = new List<ClassifiedBeam>();

			for (int i = 0; i < beams.Count; i++)
			{
				ClassifiedBeam beam = beams[i];
				Vector normal = catalogTransform.Normal.ToVector3D();
				var cb = new ConnectedBeam(null);
				cb.Segments = beam.Segments;
				var ext = cb.GetBucklingAxis();
				Vector bucklingAxisDirection = ext.Direction.ToVector3D();
				Vector profileX = bucklingAxisDirection.Normalize;

				// Clamping the dot product to [-1, 1] keeps Math.Acos from returning NaN when
				// rounding pushes it just past 1. A buckling axis within fiveDegrees of
				// perpendicular counts as secondary; otherwise an angle below 90° puts the beam in
				// the first list.
				var angle = Math.Acos(Math.Max(-1d, Math.Min(1d, Tools.DotProduct(normal, profileX))));
				var deviation = Math.Abs(Math.PI / 2 - angle);
				if (Tools.IsLesserOrEqual(deviation, fiveDegrees, 1e-10))
				{
					secAxesList.Add(beam);
				}
				else if (Tools.IsLesser(angle, Math.PI / 2, 1e-10))
				{
					primE1AxesList.Add(beam);
				}
				else
				{
					primE2AxesList.Add(beam);
				}
			}

			Vector vector = default(Vector);
			int pe1 = primE1AxesList.Count;
			int pe2 = primE2AxesList.Count;

			// The first axis follows the primary direction unless more beams lean along it than
			// against it. For example, 2 beams below 90° and 1 above reverse it, while no leaning
			// beams keep the line direction.
			if (pe1 == 0 && pe2 == 0 || pe1 < pe2)
				vector = vct.ToVector3D();
			else if (pe1 > pe2)
				vector = vct.ToVector3D() * -1d;
			else if (pe1 == pe2)
			{
				// On a nonzero tie, the sign with the smaller angle to global Z wins, and equal
				// angles keep the unreversed direction.
				Vector vct2 = vct.ToVector3D();
				Vector vctNeg = (vct * -1d).ToVector3D();
				var global = new Vector(0d, 0d, 1d);
				var vct2Angle = Math.Acos(Math.Max(-1d, Math.Min(1d, Tools.DotProduct(vct2, global))));
				var vctNegAngle = Math.Acos(Math.Max(-1d, Math.Min(1d, Tools.DotProduct(vctNeg, global))));
				if (Tools.IsLesserOrEqual(vct2Angle, vctNegAngle, 1e-10))
					vector = vct.ToVector3D();
				else vector = vct.ToVector3D() * -1d;
			}

			vector = Tools.RoundVector(vector, 1e-12);

			List<(ClassifiedBeam, Halfaxis, bool)> Ds = new List<(ClassifiedBeam, Halfaxis, bool)>();
			List<(ClassifiedBeam, Halfaxis, bool)> U1 = new List<(ClassifiedBeam, Halfaxis, bool)>();
			List<(ClassifiedBeam, Halfaxis, bool)> U2 = new List<(ClassifiedBeam, Halfaxis, bool)>();

			// Each beam is tried against the primary's D half-axes first; U1 is tried only when
			// that call returns false, and U2 only when U1 also returns false.
			foreach (var beam in beams)
			{
				Vector cross = ProjectDirectionOntoPlane(catalogTransform, beam);
				IPolyLine3D primaryAxisLine = classifiedBeam.Beam.Axis;
				if (DFOnPlaneForThisBeam(beam, cross, primaryAxisLine, classifiedBeam.D, ref Ds))
				{ }
				else if (DFOnPlaneForThisBeam(beam, cross, primaryAxisLine, classifiedBeam.U1, ref U1))
				{ }
				else DFOnPlaneForThisBeam(beam, cross, primaryAxisLine, classifiedBeam.U2, ref U2);
			}

			// Takes the first half-axis identified in the order D, U1, U2, and falls back to Prim1
			// when none is found.
			Halfaxis primaryHalfaxis = IdentifyAxis(Ds);
			if (primaryHalfaxis == Halfaxis.None)
			{
				primaryHalfaxis = IdentifyAxis(U1);
				if (primaryHalfaxis == Halfaxis.None)
				{
					primaryHalfaxis = IdentifyAxis(U2);
				}

				if (primaryHalfaxis == Halfaxis.None)
				{
					primaryHalfaxis = Halfaxis.Prim1;
				}
			}

			IEnumerable<(Halfaxis, Vector)> halfaxes = classifiedBeam.D;
			if (classifiedBeam.U1?.Count() > 0)
			{
				halfaxes = halfaxes.Concat(classifiedBeam.U1);
			}

			if (classifiedBeam.U2?.Count() > 0)
			{
				halfaxes = halfaxes.Concat(classifiedBeam.U2);
			}

			// Looks up the vector across D and whichever of U1 and U2 have entries, taking the
			// first match.
			Vector primaryAxis = halfaxes.FirstOrDefault(item => item.Item1 == primaryHalfaxis).Item2;
			Vector crossAxis = Tools.CrossProduct(vector, primaryAxis);
			(Vector, double) positive = (crossAxis, 0d);
			(Vector, double) negative = (-1d * crossAxis, 0d);
			// Both signs of the cross axis are scored against the remaining beams. The higher
			// score becomes the third axis, and equal scores keep the positive one.
			EvaluateDirection(beams, ref positive);
			EvaluateDirection(beams, ref negative);

			Vector orientation;
			if (positive.Item2 == negative.Item2)
			{
				orientation = positive.Item1;
			}
			else
			{
				orientation = positive.Item2 > negative.Item2 ? positive.Item1 : negative.Item1;
			}

			orientation = Tools.RoundVector(orientation, 1e-12);

			transformMatrix = Tools.CreateTransformMatrix(vector, primaryAxis, orientation);

			// Sorts beams by the position number ClassifyBeams assigns and gives each record a
			// 1-based index in that order, so positions 3 and 7 become indices 1 and 2.
			List<(int, string, ClassifiedBeam)> positions = ClassifyBeams(transformMatrix, beams).OrderBy(item => item.Item1).ToList();
			beamRecords = new List<(int, int, string, ClassifiedBeam)>(positions.Count);
			for (int i = 0; i < positions.Count; i++)
			{
				var position = positions[i];
				beamRecords.Add((i + 1, position.Item1, position.Item2, position.Item3));
			}

			// The primary member always takes index 0, which is why the other members' indices
			// start at 1.
			result.Primary.Index = 0;
			result.Primary.Angle = alpha;
			result.Primary.ContinuityType = classifiedBeam.Beam.IsContinuous ? ContinuityType.Continuous : ContinuityType.Ended;
			result.Primary.MemberType = GetMemberType(classifiedBeam.Beam);
			result.Primary.CssData.CssClass = classifiedBeam.CssClass;
			result.Primary.BeamId = classifiedBeam.Beam.Id;

			List<ConnectedMemberData> members = new List<ConnectedMemberData>(beamRecords.Count);
			for (int i = 0; i < beamRecords.Count; i++)
			{
				var record = beamRecords[i];
				// Each record already carries its member, so it is taken from the record directly.
				ClassifiedBeam beam = record.Item4;
				if (beam == null)
				{
					throw new InvalidOperationException("Connected member '" + record.Item4.Beam.Name + "' was not found.");
				}

				ConnectedMemberData memberData = new ConnectedMemberData();
				memberData.Position = record.Item2;
				memberData.Index = record.Item1;
				memberData.CrossSection = beam.Beam.CrossSection.Name;
				memberData.ContinuityType = beam.Beam.IsContinuous ? ContinuityType.Continuous : ContinuityType.Ended;
				memberData.MemberType = GetMemberType(beam.Beam);
				CssData cssData = memberData.CssData;
				// Only the class part of ClassifyBeam's result is stored, and only the first item
				// of FindConnectionDirection's result is used.
				var classification = ClassifyBeam(beam);
				cssData.CssClass = classification.Item1;
				memberData.BeamId = beam.Beam.Id;
				var direction = FindConnectionDirection(classifiedBeam, beam);
				memberData.ConnectionDirection = direction.Item1;
				members.Add(memberData);
			}

			result.Members = members;

			logger.LogDebug(string.Format("{0}: connection typology {1}", GetType().Name, result));
			return result;
		}
	}
}
