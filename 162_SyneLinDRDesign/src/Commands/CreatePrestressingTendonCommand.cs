/*
 * Builds prestressing tendons in a 2D design model from a script parameter object. When tendon
 * points cannot be placed, it records placeholder tendons that carry nonconformity issue types.
 * Execute gets the tendon points and creates tendons for each point set.
 * ProcessTendonReinforcement and ComputeBarPositions then spread the strands across the member
 * thickness. For a post-tensioned result, Execute also attaches start and end anchors.
 * FillReinforcementGroup calls GetAnchorZone for the trapezoidal anchor zone, which as a side
 * effect stores AnchorZoneData on the tendon, and then lays and positions splitting bars.
 * OffsetPolyLine, which uses GetDiscretizePolyLine, is a separate helper for offsetting a
 * discretised outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.DRDesignDRModel2DClearSript;
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using ClipperLib;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesign.Data;
using Singletons;

namespace SyneLin.DRDesign.Commands
{
	/// <summary>
	/// Script command that creates a prestressing tendon; the Guid attribute fixes the value that
	/// Type.GUID reports for this class.
	/// </summary>
	[System.Runtime.InteropServices.Guid("46f168dd-7395-4f1b-b096-8b20eda2acaa")]
	public class CreatePrestressingTendonCommand : DRDesignCommandBase
	{
		#region ctor
		public CreatePrestressingTendonCommand()
		{
		}
		#endregion


		/// <summary>
		/// Command entry point that forwards to the static Execute, so other code can reuse the
		/// same logic without an instance.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel2D model)
		{
			return Execute(context, param, model);
		}
		/// <summary>
		/// Returns the first Tendon2D created, or null when the parameter has the wrong type or no
		/// tendon could be placed; in the null cases a placeholder tendon with an issue type is
		/// left in the model instead.
		/// </summary>
		public static ITendon2D Execute( IScriptExecutionContext context, object param, IDRModel2D model)
		{
			// Any parameter that is not an IPrestressingTendonDataParam ends the command with null
			// and changes nothing in the model.
			var paramObj = param as IPrestressingTendonDataParam;
			if (paramObj == null)
				return null;
			// Member data may be null; later steps then fall back to a covering of 0.05.
			IDRDesignMemberData member2D = Member2DHelper.FillMemberData(context);

			// The skip counts depend on the tendon type: a Post tendon takes its begin count from
			// the parameter and uses 1 at the end, while any other type uses 1 at the begin and
			// the parameter's end count.
			int beginSkipPoints = paramObj.PrestressingTendonType() == PrestressingTendonType.Post ? paramObj.StartSkipPointsImmediatePre() : 1;
			int endSkipPoints = paramObj.PrestressingTendonType() == PrestressingTendonType.Post ? 1 : paramObj.EndSkipPointsImmediatePre();

			// Every outcome, including the issue placeholders, is attached to this new group, so
			// it is created before any check can return.
			Model2DGroup model2DGroup = model.GetGroups().AddNewModel2DGroup(context, param);
			model2DGroup.SetTypeShapeInput(paramObj.TypeShape());

			// GetTendonPoints fills this list with issue types it detected; the list is read both
			// here and after the tendons are built.
			var permittedList = new List<Type>();
			IList<Tuple<IPolygon2D, IList<double>>> dataPoints = TendonHelper.GetTendonPoints(model, paramObj, true, permittedList);
			if (permittedList != null)
			{
				// An end-opening intersection issue stops the command at once: only a placeholder
				// carrying that issue is created and no tendon geometry is built.
				if (permittedList.Contains(typeof(IssueReinforcementContinuousEndOpeningIntersection)))
				{
					TendonHelper.CreatePreTendon(model, model2DGroup, beginSkipPoints, endSkipPoints, paramObj.TypeShape(),
						paramObj.Id(), typeof(IssueReinforcementContinuousEndOpeningIntersection));
					return null;
				}
			}

			//Check if Is within shape of model
			model2DGroup.SetData(new RefinementInteriorData(false));
			// With no point sets, the tendon is treated as lying outside the model shape.
			if (dataPoints == null || dataPoints.Count == 0)
			{
				TendonHelper.CreatePreTendon(model, model2DGroup, beginSkipPoints, endSkipPoints, paramObj.TypeShape(),
						paramObj.Id(), typeof(IssueReinforcementShapeOutModel));
				return null;
			}

			int numberBundle = -1;
			bool isInSingleLayer = false;
			bool isTreatedAsRoundBar = true;
			DRMaterial material = MaterialHelper.GetPrestressingByName(context, model, paramObj.MaterialName());
			// The reinforcement regions are gathered once and shared by every CreateTendons call
			// in the loop below.
			IList<IRegion2D> reinforcementShape = ReinforcementHelper.GetReinforcementRegions(model, 0, numberBundle, isInSingleLayer, isTreatedAsRoundBar, false, false, null);

			ITendon2D ret = null;
			// Each entry pairs a polygon with its list of values, and each entry can produce
			// several tendons.
			foreach (var de in dataPoints)
			{
				var ts = TendonHelper.CreateTendons(context, model, model2DGroup,
					reinforcementShape, material as DRMaterialPrestressSteel,
					de.Item1, de.Item2, beginSkipPoints, endSkipPoints,
					paramObj.TypeShape(), paramObj.MaterialName(), paramObj.PrestressingTendonType(),
					paramObj.StartAnchor(), paramObj.EndAnchor(), null, null, null);

				// A point set that yields no tendons gets its own shape-out placeholder, but the
				// loop continues with the remaining sets.
				if (ts == null || ts.Count() == 0)
				{
					TendonHelper.CreatePreTendon(model, model2DGroup, beginSkipPoints, endSkipPoints, paramObj.TypeShape(),
						paramObj.Id(), typeof(IssueReinforcementShapeOutModel));
				}
				if (ts != null)
				{
					foreach (var item in ts.OfType<Tendon2D>())
					{
						item.TrySetIndex(paramObj.MaterialIndex());
					}
				}

				// Without member data a covering of 0.05 is used; it is passed as the sheet
				// distance, with 0 as the concrete distance.
				double distanceOfConcrete = member2D != null ? member2D.Covering : 0.05;
				ProcessTendonReinforcement(context, model, paramObj, ts, 0, distanceOfConcrete);
				// Only the first Tendon2D from the earliest successful point set becomes the
				// return value; later tendons stay in the model but are not returned.
				if (ret == null && ts != null && ts.OfType<Tendon2D>().Any())
				{
					ret = ts.OfType<Tendon2D>().FirstOrDefault();
				}
			}

			// When nothing was created, the placeholder's issue type is chosen from existing
			// nonconformities: if this parameter id already has an issue whose GUID matches the
			// length-less-than-minimum type, that type is used, otherwise shape-out.
			if (ret == null)
			{
				var scriptIssueType = typeof(IssueReinforcementShapeOutModel);
				if (model.DRModel2DNonConformity().Any(item => item.Owner.Id == paramObj.Id()
					&& item.Issue.Guid.CompareTo(typeof(IssueReinforcementLengthLessMinimum).GUID) == 0))
				{
					scriptIssueType = typeof(IssueReinforcementLengthLessMinimum);
				}

				ReinforcementHelper.AddNonSolutionNonconfornmity(model, model2DGroup, paramObj.Id());
				TendonHelper.CreatePreTendon(model, model2DGroup, 1, endSkipPoints, paramObj.TypeShape(),
						paramObj.Id(), scriptIssueType);
			}
			else
			{
				// Even after a successful creation, each issue type that GetTendonPoints reported
				// is recorded as its own placeholder.
				if (permittedList.Count > 0)
				{
					foreach (var type in permittedList)
					{
						TendonHelper.CreatePreTendon(model, model2DGroup, beginSkipPoints, endSkipPoints, paramObj.TypeShape(),
						paramObj.Id(), type);
					}
				}
			}

			// Only post-tensioned tendons get anchors; for any other result type the method
			// returns without the anchor steps.
			var postTendon = ret as PostTendon2D;

			if(postTendon != null)
			{
				Point startRangeAnchorPoint = AnalysisModelMesher.Geometry.MeshPoint.ToPoint2D(postTendon.PolyLine().StartPoint);
				var anchor = new TendonAnchor2D();
				anchor.CreateAnchorZone = paramObj.StartAnchor().CreateAnchorZone;
				anchor.Width = paramObj.StartAnchor().Width;
				anchor.Height = paramObj.StartAnchor().Height;
				anchor.LengthFactor = paramObj.StartAnchor().LengthFactor;
				// The start anchor direction is the tangent of the first segment at its start
				// parameter 0.
				anchor.Direction = postTendon.PolyLine().Segments[0].GetTangentOnSegment(ref startRangeAnchorPoint, 0.0);
				postTendon.StartAnchor = anchor;

				// The anchor zone is built only when requested and when a member part lies under
				// the anchor point; otherwise the anchor keeps its direction and sizes but gets no
				// zone or splitting bars.
				if (anchor.CreateAnchorZone)
				{
					MemberPart2D memberPart2D = Member2DHelper.GetMemberByPoint(model, startRangeAnchorPoint);
					if (memberPart2D != null)
					{
						// The group name comes from formatting the parameter's TypeShape text with
						// the straight-line resource string.
						string rangeName = string.Format(paramObj.TypeShape(), Resource.TypeStraightLine);
						FillReinforcementGroup(ret, context, memberPart2D, param, anchor, paramObj.StartAnchor(),
							startRangeAnchorPoint, model, context.GiDMainModel, rangeName);
					}
				}

				var segments = postTendon.PolyLine().Segments;
				Point endRangeAnchorPoint = AnalysisModelMesher.Geometry.MeshPoint.ToPoint2D(segments[segments.Count - 1].EndPoint);
				var endAnchor = new TendonAnchor2D();
				endAnchor.CreateAnchorZone = paramObj.EndAnchor().CreateAnchorZone;
				endAnchor.Width = paramObj.EndAnchor().Width;
				endAnchor.Height = paramObj.EndAnchor().Height;
				endAnchor.LengthFactor = paramObj.EndAnchor().LengthFactor;
				// The tangent of the last segment needs the segment's start point; for a
				// single-segment polyline that is the polyline start, otherwise it is the end of
				// the previous segment.
				Point lastSegmentStart = AnalysisModelMesher.Geometry.MeshPoint.ToPoint2D(segments.Count == 1 ? postTendon.PolyLine().StartPoint : segments[segments.Count - 2].EndPoint);
				// The end tangent at parameter 1.0 is negated, so the end anchor points back into
				// the tendon in the same way the start anchor does.
				endAnchor.Direction = segments[segments.Count - 1].GetTangentOnSegment(ref lastSegmentStart, 1.0) * -1.0;
				postTendon.EndAnchor = endAnchor;

				if (endAnchor.CreateAnchorZone)
				{
					MemberPart2D memberPart2D = Member2DHelper.GetMemberByPoint(model, endRangeAnchorPoint);
					if (memberPart2D != null)
					{
						string rangeName = string.Format(paramObj.TypeShape(), Resource.TypeStraightLine);
						FillReinforcementGroup(ret, context, memberPart2D, param, endAnchor, paramObj.EndAnchor(),
							endRangeAnchorPoint, model, context.GiDMainModel, rangeName);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Passed as a delegate to ReinforcementHelper.CreateReinforcements for the splitting bars;
		/// it returns null for either input.
		/// </summary>
		private static Type GetNoIssueType(bool temp)
		{
			return null;
		}

		/// <summary>
		/// Creates the anchor zone of the tendon anchor together with its splitting reinforcement
		/// </summary>
		private static void FillReinforcementGroup(ITendon2D tendon, IScriptExecutionContext context, MemberPart2D memberPart2D, object param,
			TendonAnchor2D anchor, AnchorInputData anchorData, Point anchorPoint, IDRModel2D model, int mainModel, string rangeName)
		{
			// Covering falls back to 0.05 when no member data is available, as in Execute.
			IDRDesignMemberData memberData = Member2DHelper.FillMemberData(context);
			double covering = memberData != null ? memberData.Covering : 0.05;
			IEnumerable<Wall2D> walls = model.GetMemberAndPoyronSet().Members.OfType<Wall2D>();
			// All wall regions are merged into one region that serves both as the clipping
			// boundary for the zone and as the region the bars are created in.
			IRegion2D region = PolygonOperation.UnionRegions(walls.Select(wall => wall.Region), true, null, null);

			IList<Tuple<Point, Point>> barPositions;
			double zoneEndWidth;
			// A null zone means the zone would extend outside the walls; the method then returns
			// before creating any group or bars.
			anchor.AnchorZone = GetAnchorZone(tendon, memberPart2D, model, region, anchor, anchorData, anchorPoint, covering, out barPositions, out zoneEndWidth);
			if (anchor.AnchorZone == null)
				return;

			Model2DGroup model2DGroup = model.GetGroups().AddNewModel2DGroup(context, param);
			model2DGroup.SetTypeShapeInput(rangeName);
			model2DGroup.SetData(new RefinementInteriorData(false));

			var endTypes = new ReinforcementEndTypes(LongReinfEndType.PerfectBond, LongReinfEndType.PerfectBond);
			DRMaterial material = MaterialHelper.GetReinforcementByName(context, model, anchorData.MaterialName);
			int index = 0;
			var reinforcements = new List<IReinforcement2D>();
			var regions = new List<IRegion2D>();
			regions.Add(region);

			// Each bar position is a segment across the zone and becomes a two-point bar path; the
			// index is incremented before each call, so the first bars get index 1.
			foreach (var position in barPositions)
			{
				var points = new List<Point>();
				points.Add(position.Item1);
				points.Add(position.Item2);

				IList<IReinforcement2D> bars = ReinforcementHelper.CreateReinforcements(context, model, model2DGroup, regions, material as DRMaterialReinforcement,
					points, anchorData.Diameter, anchorData.BarCount, 1.0, -1.0, ++index, model2DGroup.GroupIndex, anchorData.MaterialName, "", false,
					endTypes, GetNoIssueType, null, null);
				foreach (var bar in bars)
				{
					var reinforcement = bar as Reinforcement2D;
					// The bar ids are shifted by 20000 after creation.
					reinforcement.Id = reinforcement.Id + 20000;
				}
				reinforcements.AddRange(bars);
			}

			// The zone's end width is passed on as the ratioStart argument of
			// SetReinforcementPosition.
			SetReinforcementPosition(model, anchorData, reinforcements, covering, covering, zoneEndWidth);
		}

		/// <summary>
		/// Calculates the anchor zone polygon, the positions of the splitting bars and the width of the zone at its end
		/// </summary>
		private static IPolygon2D GetAnchorZone(ITendon2D tendon, MemberPart2D memberPart2D, IDRModel2D model, IRegion2D region,
			TendonAnchor2D anchor, AnchorInputData anchorData, Point anchorPoint, double covering,
			out IList<Tuple<Point, Point>> barPositions, out double zoneEndWidth)
		{
			// The zone trapezoid starts at a plate of length height centred on the anchor point,
			// lying along the normal, and extends height * lengthFactor along the direction, with
			// lengthFactor capped at 1000.
			Vector direction = anchor.Direction;
			direction.Normalize();
			Vector normal = new Vector(-direction.Y, direction.X);

			double height = anchorData.Height;
			// A probe one tenth of the plate height along the direction decides the side; if it
			// falls outside the walls, the direction is reversed, because (-normal.Y, normal.X)
			// equals the negated direction.
			Point testPoint = anchorPoint + direction * height / 10.0;
			if (!region.IsInside(ref testPoint, false, 1e-6))
			{
				direction = new Vector(-normal.Y, normal.X);
			}

			Point plateStart = anchorPoint - normal * height / 2.0;
			Point plateEnd = anchorPoint + normal * height / 2.0;
			var zone = new Polygon2D();
			zone.Add(plateStart);
			zone.Add(plateEnd);
			double lengthFactor = anchorData.LengthFactor;
			double zoneLength = height * Math.Min(1000.0, Math.Abs(lengthFactor));
			// The first trapezoid widens by one height on each side, so its far edge is three
			// heights long; with height 0.3 and lengthFactor 2, zoneLength is 0.6 and the far edge
			// is 0.9.
			zone.Add(plateEnd + direction * zoneLength + height * normal);
			zone.Add(plateStart + direction * zoneLength - height * normal);
			zone.Add(plateStart);

			// The first intersection with the walls is used only to measure, not as the final
			// shape.
			var clipper = new ClipperController(5.0, 1e7, true)
			{
				SubjectFillType = PolyFillType.pftNonZero,
				ClipFillType = PolyFillType.pftNonZero
			};
			clipper.Add(zone, PolyType.ptSubject);
			clipper.Add(region, PolyType.ptClip);
			IEnumerable<IPolygon2D> clipped = clipper.Intersection();

			System.Windows.Media.Matrix rotation = System.Windows.Media.Matrix.Identity;
			// Rotating about the anchor point so that the normal lines up with the x axis makes
			// local Y differences measure distance along the tendon direction.
			rotation.RotateAt(Vector.AngleBetween(normal, new Vector(1.0, 0.0)), anchorPoint.X, anchorPoint.Y);
			Point localOrigin = rotation.Transform(anchorPoint);

			foreach (var polygon in clipped)
			{
				foreach (var point in polygon)
				{
					Point localPoint = rotation.Transform(point);
					double distance = localPoint.Y - localOrigin.Y;
					// zoneLength shrinks to the smallest non-zero local-Y distance of any clipped
					// vertex, so the zone stops at the nearest wall boundary in front of the
					// plate.
					if (!Math2D.IsZero(distance, 0.0001))
						zoneLength = Math.Min(zoneLength, distance);
				}
			}

			zone = new Polygon2D();
			zone.Add(plateStart);
			zone.Add(plateEnd);
			// The spread keeps the original slope: with lengthFactor 2 and zoneLength trimmed from
			// 0.6 to 0.45, each side widens by 0.225 instead of 0.3.
			double zoneSpread = zoneLength / Math.Min(1000.0, Math.Abs(lengthFactor));
			Point endRight = plateEnd + direction * zoneLength + zoneSpread * normal;
			Point endLeft = plateStart + direction * zoneLength - zoneSpread * normal;
			zone.Add(endRight);
			zone.Add(endLeft);
			zone.Add(plateStart);

			clipper.Clear();
			clipper.Add(zone, PolyType.ptSubject);
			clipper.Add(region, PolyType.ptClip);
			// The trimmed zone minus the walls must be empty; any leftover piece with an area
			// above 1e-6 means the zone leaves the concrete, and then no zone is created.
			clipped = clipper.Difference();
			if (clipped.Any())
			{
				bool isOutside = false;
				foreach (var polygon in clipped)
				{
					isOutside |= polygon.Area > 1e-6;
				}
				if (isOutside)
				{
					barPositions = null;
					zoneEndWidth = 0;
					return null;
				}
			}

			// A strip beyond the far edge, BarSpacing / 2 + covering deep, tests how far bars may
			// reach past the zone; with spacing 0.1 and covering 0.05 it is 0.1 deep.
			var extension = new Polygon2D();
			extension.Add(zone[3]);
			extension.Add(zone[2]);
			double extensionLength = anchorData.BarSpacing / 2.0 + covering;
			extension.Add(zone[2] + direction * extensionLength);
			extension.Add(zone[3] + direction * extensionLength);
			extension.Add(zone[3]);

			clipper = new ClipperController(5.0, 1e7, true)
			{
				SubjectFillType = PolyFillType.pftNonZero,
				ClipFillType = PolyFillType.pftNonZero
			};
			clipper.Add(extension, PolyType.ptSubject);
			clipper.Add(region, PolyType.ptClip);
			clipped = clipper.Intersection();
			localOrigin = rotation.Transform(extension[0]);

			// The strip counts only if the clip leaves a single piece that still contains both far
			// corners of the zone; otherwise its length is set to 0.
			if (clipped.Count() > 1)
			{
				extensionLength = 0;
			}
			else
			{
				bool startFound = false;
				bool endFound = false;
				foreach (var polygon in clipped)
				{
					foreach (var point in polygon)
					{
						if (Math2D.IsEqual(point, extension[0], 1e-5))
							startFound = true;
						if (Math2D.IsEqual(point, extension[1], 1e-5))
							endFound = true;

						Point localPoint = rotation.Transform(point);
						double distance = localPoint.Y - localOrigin.Y;
						if (!Math2D.IsZero(distance, 0.0001))
							extensionLength = Math.Min(extensionLength, distance);
					}
				}
				if (!startFound || !endFound)
					extensionLength = 0;
			}

			// Bars start at the larger of covering + diameter/2 and the spacing, and continue
			// while the offset stays within totalLength - covering, with at most 100 bars.
			// Example: zoneLength 0.6, extension 0.1, covering 0.05, spacing 0.1 gives bars at 0.1
			// through 0.6, six in all.
			double totalLength = zoneLength + extensionLength;
			double spacing = anchorData.BarSpacing;
			double firstOffset = Math.Max(covering + anchorData.Diameter / 2.0, spacing);
			barPositions = new List<Tuple<Point, Point>>();
			for (int i = 0; i < 100; i++)
			{
				Vector offset = direction * (firstOffset + spacing * i);
				if (!Math2D.IsLessThanOrEqual(offset.Length, totalLength - covering, 1e-5))
					break;

				// Each bar spans the full zone width at its offset, but it widens by the zone's
				// end spread rather than by its own distance from the plate.
				Point barStart = plateStart + offset - zoneSpread * normal;
				Point barEnd = plateEnd + offset + zoneSpread * normal;
				barPositions.Add(Tuple.Create(barStart, barEnd));
			}

			// The loaded width is limited by the member thickness. When it is narrower, the width
			// at the end grows up to three times the anchor width or zoneLength + startWidth, and
			// never beyond the thickness. Example: width 0.2, thickness 0.4, zoneLength 0.6 gives
			// min(0.6, 0.8, 0.4) = 0.4.
			double startWidth = Math.Min(anchorData.Width, memberPart2D.Thickness);
			double loadedArea = height * startWidth;
			double startSectionArea = height * memberPart2D.Thickness;
			double endWidth = memberPart2D.Thickness;
			if (Math2D.IsLessThan(startWidth, endWidth, 0.0001))
			{
				endWidth = Math.Min(anchorData.Width * 3.0, zoneLength + startWidth);
				endWidth = Math.Min(endWidth, memberPart2D.Thickness);
			}

			Model2DGroup group = model.GetMemberAndPoyronSet().Groups.FirstOrDefault(g => g.Members.Contains(memberPart2D));
			// When the member's group holds more than one wall, the widths are taken from the
			// thinnest walls at the zone corners and at the points where the side edges cross wall
			// outlines.
			if (group.Members.OfType<Wall2D>().Count() > 1)
			{
				var wallRegions = new List<Tuple<PointInsideRegion2D, Wall2D>>();
				foreach (var wall in group.Members.OfType<Wall2D>())
				{
					wallRegions.Add(Tuple.Create(new PointInsideRegion2D(wall.Region), wall));
				}

				Vector startSide = endLeft - plateStart;
				Vector endSide = endRight - plateEnd;
				var startLimits = new List<Tuple<Point, double>>();
				var endLimits = new List<Tuple<Point, double>>();
				double startThickness = double.MaxValue;
				double endThickness = double.MaxValue;

				foreach (var wallRegion in wallRegions)
				{
					double wallThickness = wallRegion.Item2.Thickness;
					// Both plate corners set the start thickness and both far corners set the end
					// thickness; each keeps the minimum over all walls that contain the point.
					if (wallRegion.Item1.IsInside(ref plateStart, 1e-12))
						startThickness = Math.Min(startThickness, wallThickness);
					if (wallRegion.Item1.IsInside(ref plateEnd, 1e-12))
						startThickness = Math.Min(startThickness, wallThickness);
					if (wallRegion.Item1.IsInside(ref endRight, 1e-12))
						endThickness = Math.Min(endThickness, wallThickness);
					if (wallRegion.Item1.IsInside(ref endLeft, 1e-12))
						endThickness = Math.Min(endThickness, wallThickness);

					// Where walls share an outline, rays along the side edges meet the same
					// crossing point again; points within 1e-5 are merged and keep the thinner
					// wall.
					IList<Point> crossings = PolygonOperation.IntersectRay(plateStart, startSide, wallRegion.Item2.Region.Outline);
					if (crossings != null && crossings.Count > 0)
					{
						for (int i = 0; i < crossings.Count; i++)
						{
							Point crossing = crossings[i];
							var found = startLimits.Find(limit => Math2D.IsEqual(limit.Item1, crossing, 1e-5));
							if (found != null)
							{
								int foundIndex = startLimits.IndexOf(found);
								startLimits[foundIndex] = Tuple.Create(found.Item1, Math.Min(wallThickness, found.Item2));
							}
							else
							{
								startLimits.Add(Tuple.Create(crossing, wallThickness));
							}
						}
					}

					crossings = PolygonOperation.IntersectRay(plateEnd, endSide, wallRegion.Item2.Region.Outline);
					if (crossings != null && crossings.Count > 0)
					{
						for (int i = 0; i < crossings.Count; i++)
						{
							Point crossing = crossings[i];
							var found = endLimits.Find(limit => Math2D.IsEqual(limit.Item1, crossing, 1e-5));
							if (found != null)
							{
								int foundIndex = endLimits.IndexOf(found);
								endLimits[foundIndex] = Tuple.Create(found.Item1, Math.Min(wallThickness, found.Item2));
							}
							else
							{
								endLimits.Add(Tuple.Create(crossing, wallThickness));
							}
						}
					}
				}

				// The start section area uses the thinnest wall at the plate, taken before
				// startThickness is reduced further by the end thickness.
				startSectionArea = height * startThickness;
				startThickness = Math.Min(startThickness, endThickness);
				startWidth = Math.Min(anchorData.Width, startThickness);
				loadedArea = height * startWidth;
				endWidth = endThickness;
				if (Math2D.IsLessThan(startWidth, endWidth, 0.0001))
				{
					endWidth = Math.Min(anchorData.Width * 3.0, zoneLength + startWidth);
					endWidth = Math.Min(endWidth, endThickness);
				}

				// The width is taken as linear between the start and end of the zone and must not
				// exceed any crossing limit. If the start itself is too wide, both widths drop to
				// the limit; otherwise endWidth is lowered so the line meets the limit exactly.
				// Example: start 0.2, end 0.4, limit 0.25 at ratio 0.5 gives end (0.25 - 0.1) /
				// 0.5 = 0.3. The scan restarts after each change until no limit is exceeded.
				bool done = false;
				while (!done)
				{
					done = true;
					foreach (var limit in startLimits)
					{
						Vector toLimit = limit.Item1 - plateStart;
						double ratio = toLimit.Length / startSide.Length;
						if (Math2D.IsGreaterThan(startWidth + (endWidth - startWidth) * ratio, limit.Item2, 1e-5))
						{
							if (Math2D.IsGreaterThan(startWidth, limit.Item2, 1e-5))
								startWidth = endWidth = limit.Item2;
							else
								endWidth = (limit.Item2 - startWidth * (1.0 - ratio)) / ratio;
							done = false;
							break;
						}
					}
				}

				// The same width check runs for the crossings on the other side edge, using its
				// own ratios.
				done = false;
				while (!done)
				{
					done = true;
					foreach (var limit in endLimits)
					{
						Vector toLimit = limit.Item1 - plateEnd;
						double ratio = toLimit.Length / endSide.Length;
						if (Math2D.IsGreaterThan(startWidth + (endWidth - startWidth) * ratio, limit.Item2, 1e-5))
						{
							if (Math2D.IsGreaterThan(startWidth, limit.Item2, 1e-5))
								startWidth = endWidth = limit.Item2;
							else
								endWidth = (limit.Item2 - startWidth * (1.0 - ratio)) / ratio;
							done = false;
							break;
						}
					}
				}
			}

			// The end area is the length of the far edge times the final end width.
			Vector endEdge = zone[3] - zone[2];
			double endArea = endEdge.Length * endWidth;

			// The 3D faces map plane X to X and plane Y to Z, and spread each face across the
			// thickness in Y from -width/2 to +width/2.
			var startFace = new List<IPoint3D>();
			startFace.Add(new Point3D(zone[0].X, -startWidth / 2.0, zone[0].Y));
			startFace.Add(new Point3D(zone[1].X, -startWidth / 2.0, zone[1].Y));
			startFace.Add(new Point3D(zone[1].X, startWidth / 2.0, zone[1].Y));
			startFace.Add(new Point3D(zone[0].X, startWidth / 2.0, zone[0].Y));

			var endFace = new List<IPoint3D>();
			endFace.Add(new Point3D(zone[3].X, -endWidth / 2.0, zone[3].Y));
			endFace.Add(new Point3D(zone[2].X, -endWidth / 2.0, zone[2].Y));
			endFace.Add(new Point3D(zone[2].X, endWidth / 2.0, zone[2].Y));
			endFace.Add(new Point3D(zone[3].X, endWidth / 2.0, zone[3].Y));

			(tendon as Model2DBase).SetData(new AnchorZoneData(loadedArea, startSectionArea, endArea, startFace, endFace));
			zoneEndWidth = endWidth;
			return zone;
		}

		/// <summary>
		/// Offsets a closed discretised outline by distanceOfDiameter on a chosen side. Edges that
		/// run along the segment defined by the two points, within 30 degrees, stay in place. The
		/// result is returned as closed polylines, or null when nothing usable remains.
		/// </summary>
		internal static List<IPolyLine2D> OffsetPolyLine(IPolyLine2D polyLine, double distanceOfDiameter, bool above, Point firstSegmentPoint, Point secondSegmentPoint)
		{
			// Discretising with a 5 degree limit turns arcs into straight edges; fewer than three
			// points cannot form an outline.
			IPolygon2D polygon = GetDiscretizePolyLine(polyLine, 5);
			if (polygon == null || polygon.Count < 3)
				return null;
			// A repeated closing point is dropped so each edge is counted once and the index
			// wrap-around works.
			if (Math2D.IsZero((polygon.FirstOrDefault() - polygon.LastOrDefault()).Length, 1e-6))
			{
				int newindex = polygon.Count - 1;
				polygon.RemoveAt(newindex);
			}
			
			// The sign takes the polygon's winding into account so that above = true always
			// offsets to the same side whatever the point order; setting above to false flips it.
			double ccws = PolygonHelper.Coordinates(polygon.ToArray()).IsClockWise() ? 1 : -1;
			if (!above)
				ccws *= -1;

			Vector principalDirection = secondSegmentPoint - firstSegmentPoint;
			principalDirection.Normalize();


			int segmentIndex = -1;
			for (int i = 0; i < polygon.Count; i++)
			{
				Point nextPoint = polygon[i == polygon.Count - 1 ? 0 : i + 1];
				Vector v = nextPoint - polygon[i];
				double module = v.Length;
				v.Normalize();

				// The start edge must be parallel to the principal direction, with |dot| equal to
				// 1, and must contain one of the two points; a point lies on the edge when its
				// distances to both ends add up to the edge length.
				if (Math2D.IsEqual(Math.Abs(Vector.Multiply(principalDirection, v)), 1, 1e-6))
				{
					double distanceToNext = (firstSegmentPoint - nextPoint).Length;
					double distanceToVertex = (firstSegmentPoint - polygon[i]).Length;
					if (Math2D.IsLessThanOrEqual(distanceToNext + distanceToVertex, module, 0.0001))
					{
						segmentIndex = i;
						break;
					}

					double distanceToSecundaryNext = (secondSegmentPoint - nextPoint).Length;
					double distanceToSecundaryVertex = (secondSegmentPoint - polygon[i]).Length;
					if (Math2D.IsLessThanOrEqual(distanceToSecundaryNext + distanceToSecundaryVertex, module, 0.0001))
					{
						segmentIndex = i;
						break;
					}
				}
			}

			#region Create List of Index
			var remainIndex = new HashSet<int>();
			if (segmentIndex != -1)
			{
				remainIndex.Add(segmentIndex);

				// Starting from the matched edge, the walk goes forward and then backward, marking
				// indexes while the edges keep an absolute signed angle below 30 degrees to the
				// principal direction; an edge running opposite, at 180 degrees, stops the walk.
				// Each walk is limited to one full turn of the polygon.
				int iterate = polygon.Count;
				int indexO = segmentIndex == polygon.Count - 1 ? 0 : (segmentIndex + 1);
				while (iterate > 0)
				{
					Vector newVector = polygon[indexO == polygon.Count - 1 ? 0 : (indexO + 1)] - polygon[indexO];
					newVector.Normalize();

					if (!Math2D.IsLessThan(Math.Abs(Vector.AngleBetween(principalDirection, newVector)), 30, 1e-10))
						break;

					remainIndex.Add(indexO);

					if (indexO == polygon.Count - 1)
						indexO = 0;
					else
						indexO++;
					iterate--;
				}

				iterate = polygon.Count;
				indexO = segmentIndex;
				while (iterate > 0)
				{
					Vector newVector = polygon[indexO] - polygon[indexO == 0 ? polygon.Count - 1 : (indexO - 1)];
					newVector.Normalize();

					if (!Math2D.IsLessThan(Math.Abs(Vector.AngleBetween(principalDirection, newVector)), 30, 1e-10))
						break;

					remainIndex.Add(indexO);

					if (indexO == 0)
						indexO = polygon.Count - 1;
					else
						indexO--;
					iterate--;
				}
			}
			#endregion

			// Each index gets its own offset: 0 for the marked edges near the segment, and the
			// signed distance for all others.
			double[] bufferDistanceList = new double[polygon.Count];
			for (int i = 0; i < polygon.Count; i++)
			{
				if (!remainIndex.Contains(i))
					bufferDistanceList[i] = distanceOfDiameter * ccws;
				else
					bufferDistanceList[i] = 0;
			}

			PolygonOffset offset = PolygonOperation.PolygonToClipper(PolygonHelper.Coordinates(polygon.ToArray()), true, true);
			var regions = bufferDistanceList != null ? offset.Offset(bufferDistanceList) : offset.Offset(distanceOfDiameter * ccws);
			if (regions == null)
				return null;

			var result = new List<IPolyLine2D>();
			IPolyLine2D a = null;
			foreach (var region in regions)
			{
				if (region.Count() > 2)
				{
					var points = new List<Point>(PolygonOperation.ClipperToPolygon(region));
					// Outlines that come back open are closed again by repeating their first point
					// before they are converted to a polyline.
					if (Math2D.IsGreaterThan((points[0] - points.Last()).Length, 1e-6, 1e-10))
						points.Add(points[0]);
					PolyLineHelper.FromPolygon2D(new Polygon2D(points), ref a);
					if (a != null)
						result.Add(a);
				}
			}

			if (result.Count <= 0)
				return null;

			return result;
		}

		/// <summary>
		/// Discretize a polyline using the given maximal angle
		/// </summary>
		/// <param name="polyLine"></param>
		/// <param name="angle"></param>
		/// <returns></returns>
		public static IPolygon2D GetDiscretizePolyLine(IPolyLine2D polyLine, double angle = 5.0)
		{
			var p = new CI.Geometry2D.GeomTools2D.DiscretizationParam();
			p.MinimalPoints = 1;
			p.MinDistanceAcceptableCurve = double.MaxValue;
			p.MaxAngleAcceptableCurveInDegree = angle;

			return polyLine.Discretize(p);
		}

		/// <summary>
		/// Positions every created bar: it takes the bar's region, its diameter callback, the
		/// cover-based positions and the buffered polyline, then writes them back through
		/// ReinforcementHelper.FillReinforcement. Empty or null lists return at once.
		/// </summary>
		private static void SetReinforcementPosition(IDRModel2D model, AnchorInputData anchorData, IList<IReinforcement2D> ret, double distanceOfConcrete, double distanceBetweenSheetOfReinforcement, double ratioStart)
		{
			if (ret == null || ret.Count == 0)
				return;
			var matrix44 = Member2DHelper.GetMatrix44File();

			// Only Reinforcement2D instances are handled; other IReinforcement2D types in the list
			// are skipped.
			foreach (var item in ret.OfType<Reinforcement2D>())
			{
				IRegion2D pol = model.GetReinforcement(item);
				Func<bool> del = model.GetReinforcementDiameter(item.Id);
				var points = CreateSingleReinfBarCommand.GetReinforcementPositionFromCovering(model, item, distanceBetweenSheetOfReinforcement, ratioStart);
				IPolyLine2D polyLine = PolygonOperation.BufferPolyLine(pol, item.PolyLine(), item.GroupId(), item.GroupSize(), LongReinfEndType.PerfectBond, LongReinfEndType.PerfectBond, del);

				ReinforcementHelper.FillReinforcement(null, item, item.GroupId(), matrix44, points, distanceOfConcrete, distanceBetweenSheetOfReinforcement, polyLine);
			}
		}

		/// <summary>
		/// Places the strands of each created tendon across the thickness. Null or empty lists, and
		/// tendons without a polyline or without segments, are skipped.
		/// </summary>
		internal static void ProcessTendonReinforcement(IScriptExecutionContext context, IDRModel2D model, IPrestressingTendonDataParam paramObj, IList<ITendon2D> ret, double distanceOfConcrete, double  distanceBetweenSheetOfReinforcement)
		{
			if (ret == null || ret.Count() == 0)
				return;
			var matrix44 = Member2DHelper.GetMatrix44File();

			foreach (var item in ret.OfType<Tendon2D>())
			{
				if (item.PolyLine() != null)
				{
					if (item.PolyLine().Segments.Count > 0)
					{
						// A sheet distance of about 0 falls back to distanceOfConcrete. Execute
						// passes 0 as distanceOfConcrete and the covering as the sheet distance,
						// so the covering is normally the value used.
						var valueOfAreaBetweenSheetOfReinforcement = Math2D.IsZero(distanceBetweenSheetOfReinforcement, 0.001) ? distanceOfConcrete : distanceBetweenSheetOfReinforcement;

						IDictionary<double, double> pointsInCage = ComputeBarPositions(model, item, valueOfAreaBetweenSheetOfReinforcement, double.NaN);
						TendonHelper.AddTendonGeometry(model, item, matrix44, pointsInCage, distanceOfConcrete, distanceBetweenSheetOfReinforcement);
					}
				}

			}
		}

		/// <summary>
		/// Calculate dictionary (offset across the member thickness, number of strands at the offset)
		/// </summary>
		/// <param name="model"></param>
		/// <param name="item"></param>
		/// <param name="distanceBetweenSheetOfReinforcement"></param>
		/// <param name="ratioStart"></param>
		/// <returns></returns>
		internal static IDictionary<double, double> ComputeBarPositions(IDRModel2D model, Tendon2D item,  double distanceBetweenSheetOfReinforcement, double ratioStart = double.NaN)
		{
			var ret = new Dictionary<double, double>();
			if (item.NumberOfStrands > 1)
			{
				var mp = item.GetMemberPart2DList(model.GetMemberAndPoyronSet());
				if (mp != null)
				{
					if (mp.Count > 0)
					{
						int amount = item.NumberOfStrands;
						if (item.NumberOfStrands - amount > 0)
						{
							if (amount % 2 != 0)
								amount++;
						}
						// The thinnest member part under the tendon sets the available thickness.
						// A ratioStart value narrows it to ratioStart + twice the sheet distance
						// when that is smaller.
						double minimalOutCovering = mp.MinBy(p => p.Thickness).Thickness;
						if (!double.IsNaN(ratioStart) && Math2D.IsGreaterThan(minimalOutCovering - 2 * distanceBetweenSheetOfReinforcement, ratioStart, 1e-6))
						{
							minimalOutCovering = Math.Min(minimalOutCovering, ratioStart + 2 * distanceBetweenSheetOfReinforcement);
						}
						double incrementCovering = ((minimalOutCovering - 2 * distanceBetweenSheetOfReinforcement) - item.Diameter) / (amount - 1);
						double initialCovering = (minimalOutCovering / 2) - distanceBetweenSheetOfReinforcement - item.Diameter / 2;
						// When the cover leaves no room, the spread uses the full thickness
						// instead, keeping the strands clear of the faces by half a diameter. If
						// the diameter is not smaller than the thickness, one pair is placed at
						// half the thickness.
						if (Math2D.IsLessThanOrEqual(initialCovering, 0, 1e-3) || Math2D.IsLessThanOrEqual(incrementCovering, 0, 1e-3))
						{
							incrementCovering = Math2D.IsLessThan(item.Diameter, minimalOutCovering, 1e-3)
								? (minimalOutCovering - item.Diameter) / (amount - 1)
								: minimalOutCovering;
							initialCovering = Math2D.IsLessThan(item.Diameter, minimalOutCovering, 1e-3)
								? minimalOutCovering / 2 - item.Diameter / 2
								: minimalOutCovering / 2;
						}

						// Pairs are added from the outside inwards until the offset reaches about
						// 0. Because the increment is positive, the keys stay distinct, as
						// Dictionary.Add requires.
						while (Math2D.IsGreaterThan(initialCovering, 0, 1e-3))
						{
							ret.Add(initialCovering, 1);
							ret.Add(-1 * initialCovering, 1);
							initialCovering = initialCovering - incrementCovering;
						}
						// An odd count whose offsets reach the centre exactly puts the remaining
						// strands at 0. Example: 3 strands with the sizes above give ±0.1425 and
						// then 3 - 2 = 1 strand at 0.
						if (Math2D.IsZero(initialCovering, 1e-3))
						{
							if (amount % 2 != 0)
							{
								ret.Add(0, item.NumberOfStrands - ret.Count);
							}
						}
					}
				}

			}
			// A single strand, no member parts, or no positive offset puts all strands at offset
			// 0.
			if (ret.Count == 0)
			{
				ret.Add(0, item.NumberOfStrands);
			}
			return ret;
		}
	}
}
