/*
 * Builds a prestress load case from tendon equivalent loads and draws load cases into a 2D scene.
 * PreparePrestressLoadCase takes each tendon result's equivalent load and passes its point and
 * line loads through the RecalculateToGravityAxis overloads, which move them from the eccentric
 * tendon geometry onto the members' gravity axis. It then either merges them into one load case or
 * hands them per tendon to StructuralModelOperations.TransformPrestressForces, and finally
 * transforms them when local directions are requested. The presentation part picks a projection
 * plane for a force type and draws line loads as arrows, outlines and labels. It collects extreme
 * values so labels can go only at global extremes or at local extremes per run of equal sign;
 * CheckExtreme keeps that run state in a sign sentinel and a lazily created current extreme,
 * passed by reference between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.Common.Units;
using CI.GiCL2D;
using GALVENO.Graph2D;
using CI.Geometry2D;
using CI.GUIDataModel;
using CI.Mathematics;
using CI.PrestressCalculations;
using CI.SceneDrw2D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.PresenterSetup.Presenter.UpdateStructModel;
using GALVENO.StructModel.Structure;
using GALVENO.Prestress.TendonDesignerProject;
using CI.LibrariesPresentation;
using CI.Geometry3D;
using GALVENO.UI.Common;

using Unity;
using Unity.Resolution;
using static GALVENO.StructModel.Loading.ILoadingItemFactory;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		#region CalculateEquivalentLoad
		/// <summary>
		/// Results whose EquivalentLoad is null add nothing. With createContinuousLoad false, the
		/// returned case receives the sum of all tendons' shifted loads. With it true, this method
		/// only records per-tendon load pairs under the new case and leaves writing the case's
		/// loads to TransformPrestressForces.
		/// </summary>
		public static ILoadCase PreparePrestressLoadCase(IEnumerable<ITendonResult> tendonResults,
			IDesignMember actualDesignMember, LoadBalancingSettings loadBalancingSett, bool createContinuousLoad,
			IStructuralModel structuralModel)
		{
			// The same factory creates the case and is reused by the merge and Transform calls, so
			// all produced items come from one creator.
			var creator = new LoadingItemFactoryEC(null);

			// Both totals start empty so that the first merge (factors 1 and 1) simply adds the
			// first tendon's loads to nothing.
			IEnumerable<ILoadOnLine> lols = Array.Empty<ILoadOnLine>();
			IEnumerable<ILoadInPoint> lips = Array.Empty<ILoadInPoint>();

			// Only 1D members take part in the element and eccentricity lookups below.
			IEnumerable<IMember1D> members = actualDesignMember.Members.OfType<IMember1D>();


			// Maps the load case to one (point loads, line loads) pair per tendon, in the order of
			// tendonResults.
			var modelEquiLoadsResult = new Dictionary<ILoadCase, IList<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>>();
			// Holds every tendon, including those whose result has no equivalent load.
			var tendons = tendonResults.Select((it) => it.Tendon).ToList();
			var resTendons = new Dictionary<ITendon, ITendonResult>();

			var lc = creator.CreateLoadCase();

			// The dictionary was just created, so this registers the new case with an empty list
			// that the loop fills.
			if (!modelEquiLoadsResult.TryGetValue(lc, out var equiLoadsList))
			{
				equiLoadsList = new List<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>();
				modelEquiLoadsResult.Add(lc, equiLoadsList);
			}


			foreach (var res in tendonResults)
			{
				var resLc = res.EquivalentLoad;
				
				if (resLc != null)
				{
					var lips1 = RecalculateToGravityAxis(resLc.LoadsInPoint, members);
					var lols1 = RecalculateToGravityAxis(resLc.LoadsOnLine, members);

					if (!createContinuousLoad)
					{
						lols = lols1.MergeLoadsOnLine(1, lols, 1, creator);
						lips = lips1.MergeLoadsInPoint(1, lips, 1, creator);
					}
					else
					{
						// Dictionary.Add throws ArgumentException if two results refer to the same
						// tendon.
						resTendons.Add(res.Tendon, res);
						var eqLoad = new Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>(lips1, lols1);
						equiLoadsList.Add(eqLoad);
					}

				}
			}

			if (createContinuousLoad)
			{
				StructuralModelTools.StructuralModelOperations.TransformPrestressForces(structuralModel, modelEquiLoadsResult, tendons, members.ToList(), resTendons);
			}
			else
			{
				lc.LoadsOnLine = lols.ToList();
				lc.LoadsInPoint = lips.ToList();
			}

			// Applied to whatever the case holds after either branch; loads in global direction
			// are left as they are.
			if (loadBalancingSett.CoordSystem == LoadDirection.Direction_local)
			{
				lc.LoadsOnLine = Transform(lc.LoadsOnLine.ToArray(), loadBalancingSett.CoordSystem, actualDesignMember.Members.OfType<IMember1D>(), creator).ToList();
				lc.LoadsInPoint = Transform(lc.LoadsInPoint.ToArray(), loadBalancingSett.CoordSystem, actualDesignMember.Members.OfType<IMember1D>(), creator).ToList();
			}

			return lc;
		}

		/// <summary>
		/// Returns one entry per input point load. A load gets a shifted position and extra moments
		/// only when it lies on an eccentric element found by GetElement; any other load is
		/// returned as built from the input.
		/// </summary>
		private static IList<ILoadInPoint> RecalculateToGravityAxis(IList<ILoadInPoint> lips, IEnumerable<IMember1D> members)
		{
			var ret = new List<ILoadInPoint>();
			double relPosition = 0;
			Point3D p0 = new Point3D();

			foreach (var lip in lips)
			{
				var clip = new LoadInPoint(lip);
				ret.Add(clip);
				// relPosition receives the position inside the found segment and is what the
				// eccentricity and LCS queries below are evaluated at.
				var element = GetElement(lip, members, ref relPosition);
				if (element != null && element.HasEccentricity)
				{
					// point origin
					var tmp = clip.Geometry = new Point3D(lip.Geometry);
					// eccentricities
					double ex = element.GetEccentricityX(relPosition);
					double ey = element.GetEccentricityY(relPosition);
					double ez = element.GetEccentricityZ(relPosition);
					// The eccentricities are local to the element; for a globally directed load
					// they are converted to global components, with the frame's origin set to p0
					// so the frame converts only the eccentricity's components.
					if (lip.Direction == LoadDirection.Direction_global)
					{
						IPoint3D ptGCS = new Point3D(ex, ey, ez);
						var mEcc = (element.GetLcsOnPosition(relPosition));
						mEcc.Origin = p0;
						ptGCS = mEcc.TransformToGCS(ptGCS);
						ex = ptGCS.X;
						ey = ptGCS.Y;
						ez = ptGCS.Z;
					}
					tmp.X = tmp.X + ex;
					tmp.Y = tmp.Y + ey;
					tmp.Z = tmp.Z + ez;

					// rotation moments loaction
					double Mxt = -lip.Fy * ez + lip.Fz * ey;
					double Myt = lip.Fx * ez - lip.Fz * ex;
					double Mzt = -lip.Fx * ey + lip.Fy * ex;

					// The moments are subtracted, so the copy on the gravity axis carries the
					// force plus the opposite of e × F.
					clip.Mx += -Mxt;
					clip.My += -Myt;
					clip.Mz += -Mzt;
				}
			}

			return ret;
		}

		/// <summary>
		/// Each input line load yields its copy, plus, when an eccentric element sits at either
		/// end, a moment line load over the same range. One input can therefore give two output
		/// entries.
		/// </summary>
		private static IList<ILoadOnLine> RecalculateToGravityAxis(IList<ILoadOnLine> lols, IEnumerable<IMember1D> members)
		{
			var ret = new List<ILoadOnLine>();

			foreach (var lol in lols)
			{
				var clol = new LoadOnLine(lol);
				ret.Add(clol);

				// Members are matched by Id; a load whose member is not found is copied unchanged.
				var member = members.FirstOrDefault((it) => it.Id == lol.Member);
				if (member != null) 
				{
					// calculate new loads line from eccentricities

					// position in GCS
					Matrix44 mBeginGCS = member.GetLcsOnPosition(lol.RelativeBeginPosition) as Matrix44;
					// position in GCS
					Matrix44 mEndGCS = member.GetLcsOnPosition(lol.RelativeEndPosition) as Matrix44;

					// The segment index picks the element at each end, so Elements1D is indexed in
					// the same order as the segments of the member geometry; bp and ep are the
					// positions inside those segments.
					_ = GeomOperation.GetSegmentAtPosition(member.Geometry, lol.RelativeBeginPosition, out double bp, out int seg1);
					_ = GeomOperation.GetSegmentAtPosition(member.Geometry, lol.RelativeEndPosition, out double ep, out int seg2);

					var el1 = member.Elements1D[seg1];
					var el2 = member.Elements1D[seg2];

					// there has to be some eccentricity
					if (el1.HasEccentricity || el2.HasEccentricity)
					{
						// position in LCS
						var ab = el1.GetEccentricity(bp);
						var ae = el2.GetEccentricity(ep);

						// As for point loads, local eccentricities are converted to global
						// components for globally directed loads, using the frame at each end.
						if (lol.Direction == LoadDirection.Direction_global)
						{
							// eccentricity to gcs
							ab = mBeginGCS.TransformToGCS(ab);
							ae = mEndGCS.TransformToGCS(ae);
						}

						var B = new Vector3D(lol.Bimp.X, lol.Bimp.Y, lol.Bimp.Z);
						var E = new Vector3D(lol.Eimp.X, lol.Eimp.Y, lol.Eimp.Z);


						// global
						Vector3D B1r = B;
						Vector3D E1r = E;
						// equivalent moments from eccentricity of GCS moments

						var clrMomentB = new LoadOnLine(lol);
						clrMomentB.Type = LoadType.Moment;
						// Each impulse is the negated e × F at its end. For B = (0, 0, 10) and ab
						// = (0, 0.2, 0), Bimp becomes (-2, 0, 0).
						clrMomentB.Bimp = new LoadImpulse(-(-B1r.DirectionY * ab.DirectionZ + B1r.DirectionZ * ab.DirectionY),
							-(B1r.DirectionX * ab.DirectionZ - B1r.DirectionZ * ab.DirectionX),
							-(-B1r.DirectionX * ab.DirectionY + B1r.DirectionY * ab.DirectionX));
						clrMomentB.Eimp = new LoadImpulse(-(-E1r.DirectionY * ae.DirectionZ + E1r.DirectionZ * ae.DirectionY),
							-(E1r.DirectionX * ae.DirectionZ - E1r.DirectionZ * ae.DirectionX),
							-(-E1r.DirectionX * ae.DirectionY + E1r.DirectionY * ae.DirectionX));
						// This continue only skips adding the moment load; the force copy is
						// already in ret.
						if (clrMomentB.Bimp.IsZero() && clrMomentB.Eimp.IsZero())
						{
							continue;
						}

						ret.Add(clrMomentB);
					} 
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns the first element, searching members in order, whose geometry contains the
		/// segment at the load's relative position. Loads whose geometry is not an IPointOnLine
		/// give null.
		/// </summary>
		private static IElement1D GetElement(ILoadInPoint lip, IEnumerable<IMember1D> members, ref double relPosition)
		{
			if (lip.Geometry is IPointOnLine)
			{
				var pol = (lip.Geometry as IPointOnLine);
				// relPosition is written only on this path; when null is returned the caller does
				// not use it.
				Segment3D segment = GeomOperation.GetSegmentAtPosition(pol.PolyLine, pol.RelativePositionFromStart, out relPosition, out int line2dIndex);
				if (segment != null)
				{
					foreach (var member in members)
					{

						// Contains compares the found segment against each element's segments by
						// equality, so the segment must be one of the elements' own segment
						// objects or equal to one.
						var element = member.Elements1D.FirstOrDefault(e => e.Geometry.Segments.Contains(segment));

						if (element != null)
						{
							return element;
						}
					}
				}
			}
			return null;
		}
		#endregion

		#region Presentation
		
		// Presentation of single loadCase
		private static Projection2D GetPlane(ForceType ft)
		{
			// The test is for exact values: Fz and My map to Xy, Mx to Yz, and every other value,
			// including combined flags, to Xz.
			if (ft == ForceType.Fz || ft == ForceType.My) {
				return Projection2D.Xy;
			}
			else if (ft == ForceType.Mx) {
				return Projection2D.Yz;
			}
			return Projection2D.Xz;
		}

		private static void PresentLoadCase(Scene2D scene, ILoadCase lc, List<Member1DPresentationData> members, Projection2D plane, LoadPresentationSettings settings, string header)
		{
			// The loads are drawn before the header so that scene.Bounds already includes them
			// when the header position is taken.
			PresentLoadOnLine(scene, lc.LoadsOnLine, members, plane, settings);
			PresentLoadInPoint(scene, lc.LoadsInPoint, members, plane, settings);

			if (!string.IsNullOrEmpty(header))
			{
				// The header goes at x = 0, offset from the bottom of the drawn bounds by half the
				// text space for the configured height.
				var pos = new Point(0, scene.Bounds.Bottom + 0.5 * GetTextSpace(settings.TextHeight));
				scene.AddText(header, HeaderSizeRatio * settings.TextHeight, pos, 0, Scene2D.TextAlign.LeftBottom);
			}
		}

		/// <summary>
		/// Point loads feed all six components. Line loads feed only the begin intensity Bimp:
		/// force loads feed Fx to Fz and moment loads feed Mx to Mz. Line loads of any other type
		/// are ignored.
		/// </summary>
		private static ExtremeLoad FindMinMaxLoad(IEnumerable<ILoadCase> lcs)
		{
			var result = new ExtremeLoad();
			// Starting at infinities lets the first value replace each bound; a component with no
			// loads stays infinite.
			result.SetInfinities();
			foreach (var lc in lcs) {
				foreach (var lip in lc.LoadsInPoint) {
					CheckAbsMinMaxScalar(lip.Fx, ref result.MinFx, ref result.MaxFx);
					CheckAbsMinMaxScalar(lip.Fy, ref result.MinFy, ref result.MaxFy);
					CheckAbsMinMaxScalar(lip.Fz, ref result.MinFz, ref result.MaxFz);
					CheckAbsMinMaxScalar(lip.Mx, ref result.MinMx, ref result.MaxMx);
					CheckAbsMinMaxScalar(lip.My, ref result.MinMy, ref result.MaxMy);
					CheckAbsMinMaxScalar(lip.Mz, ref result.MinMz, ref result.MaxMz);
				}
				foreach (var lol in lc.LoadsOnLine) {
					if (lol.Type == LoadType.Force) {
						CheckAbsMinMaxScalar(lol.Bimp.X, ref result.MinFx, ref result.MaxFx);
						CheckAbsMinMaxScalar(lol.Bimp.Y, ref result.MinFy, ref result.MaxFy);
						CheckAbsMinMaxScalar(lol.Bimp.Z, ref result.MinFz, ref result.MaxFz);
					} else if (lol.Type == LoadType.Moment) {
						CheckAbsMinMaxScalar(lol.Bimp.X, ref result.MinMx, ref result.MaxMx);
						CheckAbsMinMaxScalar(lol.Bimp.Y, ref result.MinMy, ref result.MaxMy);
						CheckAbsMinMaxScalar(lol.Bimp.Z, ref result.MinMz, ref result.MaxMz);
					}

				}
			}

			return result;
		}

		/// <summary>
		/// Turns an infinite bound, such as one never updated after SetInfinities, into 0.
		/// </summary>
		private void CheckForInfinity(ref double value)
		{
			if (double.IsInfinity(value)) {
				value = 0;
			}
		}

		private static void PresentLoadOnLine(Scene2D scene, IList<ILoadOnLine> load, List<Member1DPresentationData> members, Projection2D plane, LoadPresentationSettings settings)
		{
			// Forces and moments go to separate routines; line loads of any other type are not
			// drawn.
			PresentLoadOnLineForces(scene, load.Where((l) => l.Type == LoadType.Force), members, plane, settings);
			PresentLoadOnLineMoments(scene, load.Where((l) => l.Type == LoadType.Moment), members, plane, settings);
		}

		private static void PresentLoadOnLineForces(Scene2D scene, IEnumerable<ILoadOnLine> load, List<Member1DPresentationData> members, Projection2D plane, LoadPresentationSettings settings)
		{
			var concConv = new ForceConverter();

			// The MinPtF..MaxPtF range is mapped onto drawing lengths by Tools.Interpolate for
			// every arrow below.
			var min = settings.MinPtF;
			var max = settings.MaxPtF;
			int signY = 1;
			bool xAxis = (settings.Type & ForceType.Fx) == ForceType.Fx;
			bool yAxis = true;
			object provider = null;
			// In these planes the vertical screen component is shown only if the Fy flag is set;
			// signY -1 flips the vertical drawing direction.
			if (plane == Projection2D.Xz || plane == Projection2D.Yz) {
				yAxis = (settings.Type & ForceType.Fy) == ForceType.Fy;
				signY = -1;
			} else if (plane == Projection2D.Xy || plane == Projection2D.Yz) {
				yAxis = (settings.Type & ForceType.Fz) == ForceType.Fz;
				signY = -1;
			}
			if (!xAxis && !yAxis) {
				return;
			}

			var factory = new LoadingItemFactoryEC(null);
			// both letf and right
			Vector[] f;
			Point pt0 = new Point(), pt1 = new Point();
			Member1DPresentationData lastMem = null;
			double vy0 = 0, vy1 = 0;
			int verOrient = 1;
			int multY = 1;

			Extremes<Point, double, double> globalExtremes = new Extremes<Point, double, double>();

			List<Extreme<double, Point, double, double>> localExtremes = new List<Extreme<double, Point, double, double>>();
			// -100 is the sentinel CheckExtreme uses to detect its first call.
			int checkSign = -100;
			Lazy<Extreme<double, Point, double, double>> prevExtreme = new Lazy<Extreme<double, Point, double, double>>();

			// Used as the tolerance when testing a component for zero.
			const double MaxToMinRatio = 0.01;
			double LimitToNeglect = settings.LimitToNeglect;

			string tmpMin, tmpMax;
			Scene2D.Pen penArea = new Scene2D.Pen(Colors.Transparent, 0);
			foreach (var lol in load)
			{
				// PrepareLoadOnLine supplies the begin and end drawing points and verOrient for
				// this load; loads it rejects are skipped.
				if (!PrepareLoadOnLine(members, ref lastMem, ref vy0, ref vy1, ref multY, ref verOrient, lol, ref pt0, ref pt1)) {
					continue;
				}
				
				f = GetForceInPlane(lol, plane);

				if (xAxis) {
					// At least one end must reach LimitToNeglect times max.X, with a 1e-10
					// tolerance, before anything is drawn.
					if (Extension.IsGreaterOrEqual(Math.Abs(f[0].X), max.X*LimitToNeglect, 1e-10) || Extension.IsGreaterOrEqual(Math.Abs(f[1].X), max.X*LimitToNeglect, 1e-10)) {
						if (!Extension.IsZero(f[0].X, MaxToMinRatio) || !Extension.IsZero(f[1].X, MaxToMinRatio)) {
							// Only the begin value f[0].X sets the horizontal arrow's length and
							// direction; the arrow is drawn at pt0 only.
							double mul = Tools.Interpolate(max, min, Math.Abs(f[0].X), false) * Math.Sign(f[0].X) * settings.Scale;
							scene.AddLineMarked(pt0, new Point(pt0.X - mul, pt0.Y), Scene2D.CommonShape.Arrow, null, Math.Abs(mul / settings.ArrowSize), settings.Pen);
							string value = concConv.Convert(f[0].X, typeof(string), null, CultureInfo.CurrentUICulture) as string;
							switch (settings.TextDepict) {
							case TextDepiction.Section:
								scene.AddText(value, settings.TextHeight, new Point(pt0.X - mul, pt0.Y), 90, Scene2D.TextAlign.LeftBottom);
								break;
							case TextDepiction.Extreme:
							case TextDepiction.LocalExtreme:
								globalExtremes.Check(f[0].X, new Point(pt0.X - mul, pt0.Y), mul, 1);
								break;
							}
						}
					}
				}
				if (yAxis) {
					// standard Y direction isn't opposite, so multiply with direction of plot
					if (!Extension.IsZero(f[0].Y, MaxToMinRatio) || !Extension.IsZero(f[1].Y, MaxToMinRatio)) {
						// The vertical part also scales its threshold with max.X.
						if (Extension.IsGreaterOrEqual(Math.Abs(f[0].Y), max.X*LimitToNeglect, 1e-10) || Extension.IsGreaterOrEqual(Math.Abs(f[1].Y), max.X*LimitToNeglect, 1e-10)) {
							// Lengths are taken at both ends, so a varying load draws two arrows
							// of different length joined by a line.
							double mul = Tools.Interpolate(max, min, Math.Abs(f[0].Y), false) * Math.Sign(f[0].Y) * signY * settings.Scale;
							double mulEnd = Tools.Interpolate(max, min, Math.Abs(f[1].Y), false) * Math.Sign(f[1].Y) * signY * settings.Scale;
							scene.AddLineMarked(pt0, new Point(pt0.X, pt0.Y + mul * verOrient), Scene2D.CommonShape.Arrow, null, Math.Abs(mul / settings.ArrowSize), settings.Pen);
							scene.AddLineMarked(pt1, new Point(pt1.X, pt1.Y + mulEnd * verOrient), Scene2D.CommonShape.Arrow, null, Math.Abs(mulEnd / settings.ArrowSize), settings.Pen);
							scene.AddLine(new Point(pt0.X, pt0.Y + mul * verOrient), new Point(pt1.X, pt1.Y +  mulEnd * verOrient), settings.Pen);
							if (settings.Fill) {
								Point[] points = new Point[]{
									pt0, new Point(pt0.X, pt0.Y + mul * verOrient), 
									new Point(pt1.X, pt1.Y + mulEnd * verOrient), pt1};

								scene.AddRegion(new Path2D(points, true), penArea, settings.Brush);
							}
							switch (settings.TextDepict) {
							case TextDepiction.Section:
								tmpMin = concConv.Convert(f[0].Y, typeof(string), provider, CultureInfo.CurrentUICulture) as string;
								tmpMax = concConv.Convert(f[1].Y, typeof(string), provider, CultureInfo.CurrentUICulture) as string;

								// The label sits on the side that the drawn offset points to,
								// found from the sign of f[0].Y * signY * verOrient.
								Scene2D.TextAlign alignDir = f[0].Y * signY * verOrient < 0 ? Scene2D.TextAlign.RightTop : Scene2D.TextAlign.RightBottom;
								// When both ends format to the same text, one label is placed at
								// the middle instead of two.
								if (tmpMin == tmpMax) {
									scene.AddText(tmpMin, settings.TextHeight, new Point((pt0.X + pt1.X) / 2, pt0.Y + mul * verOrient),
										90, alignDir | Scene2D.TextAlign.Mid);
								} else {
									scene.AddText(tmpMin, settings.TextHeight, new Point(pt0.X, pt0.Y + mul * verOrient), 90, alignDir | Scene2D.TextAlign.Start);
									scene.AddText(tmpMax, settings.TextHeight, new Point(pt1.X, pt1.Y + mulEnd * verOrient), 90, alignDir | Scene2D.TextAlign.Mid);
								}
								break;
							case TextDepiction.Extreme:
								globalExtremes.Check(f[0].Y, new Point(pt0.X, pt0.Y + mul * verOrient), mul, signY * verOrient);
								globalExtremes.Check(f[1].Y, new Point(pt1.X, pt1.Y + mulEnd * verOrient), mulEnd, signY * verOrient);
								break;
							case TextDepiction.LocalExtreme:
								CheckExtreme(f, ref pt0, ref pt1, mul, mulEnd, localExtremes, ref prevExtreme, signY, verOrient, ref checkSign);
								break;
							}
							// Skipping the rest of the body keeps the local-extreme run open for
							// the next drawn load.
							continue;
						}
					}
				}
				// Reached when no vertical part was drawn; setting the sign to 0 makes the next
				// drawn load start a new local extreme.
				if (yAxis && settings.TextDepict == TextDepiction.LocalExtreme) {
					checkSign = 0;
				}

			}

			// Global extremes are shown in Extreme mode and also whenever the X component is
			// enabled, because X values are collected in Extreme and LocalExtreme modes alike.
			if ((settings.TextDepict == TextDepiction.Extreme || xAxis) && globalExtremes.IsInitialized) {
				PresentExtremeForce(scene, settings, concConv, provider, globalExtremes.MaxNegative);
				PresentExtremeForce(scene, settings, concConv, provider, globalExtremes.MaxPositive);
				PresentExtremeForce(scene, settings, concConv, provider, globalExtremes.MinNegative);
				PresentExtremeForce(scene, settings, concConv, provider, globalExtremes.MinPositive);

			}
			if (settings.TextDepict == TextDepiction.LocalExtreme) {

				// The last run is still held in prevExtreme and has not been added to the list
				// yet.
				if (prevExtreme.IsValueCreated) {
					localExtremes.Add(prevExtreme.Value);
				}
				foreach (var ex in localExtremes) {
					if (ex == null) {
						continue;
					}
					PresentExtremeForce(scene, settings, concConv, provider, ex);
				}

			}
		}

		/// <summary>
		/// Here vy0 and vy1 are the drawn offsets of the two ends and multY is the plot's sign
		/// factor. A run of same-signed values keeps the value of largest magnitude; a change of
		/// sign or a zero flushes the run into localExtremes and starts a new one. For loads (5, 8)
		/// then (-3, -2): the first call keeps 8, the second flushes 8 and keeps -3.
		/// </summary>
		private static void CheckExtreme(Vector[] f, ref Point pt0, ref Point pt1, double vy0, double vy1, List<Extreme<double, Point, double, double>> localExtremes, 
			ref Lazy<Extreme<double, Point, double, double>> currentExtreme, int multY, int verOrient, ref int sign)
		{
			if (sign == -100) {	// first check
				// The sign is taken after truncation to int, so a value such as 0.7 gives sign 0
				// and no extreme is started.
				sign = Math.Sign((int)f[0].Y);
				if (sign != 0)
				{
					currentExtreme.Value.Set(f[0].Y, new Point(pt0.X, pt0.Y + vy0 * verOrient), vy0, multY * verOrient);
				}
			}
			{
				// first point on line
				int tmp = Math.Sign((int)f[0].Y);
				// Reading currentExtreme.Value creates the extreme, so IsValueCreated tells
				// whether the run holds a value at all.
				if (tmp != sign || tmp == 0) {
					
					if (currentExtreme.IsValueCreated) {
						localExtremes.Add(currentExtreme.Value);
						currentExtreme = new Lazy<Extreme<double, Point, double, double>>();
					} 
					if (tmp != 0) {
						currentExtreme.Value.Set(f[0].Y, new Point(pt0.X, pt0.Y + vy0 * verOrient), vy0, multY * verOrient);
					}
				} else if (!currentExtreme.IsValueCreated || Math.Abs(currentExtreme.Value.Extr) < Math.Abs(f[0].Y)) {
					// A same-signed value replaces the held one only if its magnitude is larger.
					currentExtreme.Value.Set(f[0].Y, new Point(pt0.X, pt0.Y + vy0 * verOrient), vy0, multY * verOrient);
				}
				sign = tmp;

				// second point on line
				tmp = Math.Sign((int)f[1].Y);
				// The end point gets the same test, compared against the sign the begin point just
				// set.
				if (tmp != sign || tmp == 0) {
					
					if (currentExtreme.IsValueCreated) {
						localExtremes.Add(currentExtreme.Value);
						currentExtreme = new Lazy<Extreme<double, Point, double, double>>();
					}
					if (tmp != 0) {
						currentExtreme.Value.Set(f[1].Y, new Point(pt1.X, pt1.Y + vy1 * verOrient), vy1, multY * verOrient);
					}
				} else if (!currentExtreme.IsValueCreated || Math.Abs(currentExtreme.Value.Extr) < Math.Abs(f[1].Y)) {
					currentExtreme.Value.Set(f[1].Y, new Point(pt1.X, pt1.Y + vy1 * verOrient), vy1, multY * verOrient);
				}
				sign = tmp;
			}
		}
		#endregion
    } // class TendonDesignerViewModel
} // namespace CI.UI.Services.Prestress
