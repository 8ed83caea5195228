/*
 * Builds line loads and relative point positions on one-dimensional segments of a structural
 * model. CreateLineLoad turns two point loads on one segment into up to two loads on the owning
 * polyline, one for forces and one for moments. It fills a table of per-component coefficients
 * through the point-load overload of CalcLineLoad. The other CalcLineLoad overload turns a total
 * and a resultant position into two end intensities. ElementRelativePositions and
 * ElementRelativePositionsToMesh fill one dictionary of relative positions per segment, which
 * StructuralAnalysisDispatch helpers then extend or correct.
 */
using AnalysisModelCreator;
using CI.CrossSection;
using CI.DataModel;
using CI.DataStorage.Types;
using CI.Geometry;
using CI.Geometry3D;
using CI.Material.Concrete;
using CI.Material.Reinforcing;
using CI.ProjectData;
using CI.ReinforcedSection;
using CI.ReinforcedSection.Fibers;
using CI.ReinforcedSection.Utilities;
using CI.ServiceTypes;
using CI.ServicesCommon;
using GALVENO.StructModel;
using GALVENO.StructModel.BuildModel;
using GALVENO.StructModel.BuildModel.Structure;
using GALVENO.StructModel.Export.CCM;
using GALVENO.StructModel.Export.CCM.CP.ReinforcementBeam;
using GALVENO.StructModel.Export.CCM.Loadings;
using GALVENO.StructModel.Export.CCM.Nodes;
using GALVENO.StructModel.Export.CCM.Struct;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Materials;
using GALVENO.StructModel.Reinforcing;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using CI.StructuralElements.FE1D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Structure;
using SyneLin.OpenModel.SupportCondition;
using SyneLin.OpenModelExtension;
using SyneLin.OpenModelExtension.Concrete;
using SyneLin.OpenModelExtension.Reinforcement;
using SyneLin.OpenModelExtension.Section;
using SyneLin.OpenModelExtension.Tendon;
using SyneLin.OpenModelServices;
using SyneLin.OpenModelUtilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
	static public partial class StructuralModelOperations
	{
		/// <summary>
		/// Create load line.
		/// </summary>
		private static Tuple<GALVENO.StructModel.Loading.ILoadOnLine, GALVENO.StructModel.Loading.ILoadOnLine> CreateLineLoad(IStructuralModel structuralModel, IPolyLine3D poly, ISegment3D segment, double beg, double end, GALVENO.StructModel.Loading.ILoadInPoint a, GALVENO.StructModel.Loading.ILoadInPoint b, Impulse totalImpulse, IList<GALVENO.StructModel.Loading.ILoadInPoint> listLiP)
		{
			// beg and end are fractions along the segment; TryGetKsiPoly maps them to positions on
			// the whole polyline, which become KsiFrom and KsiTo of the created loads.
			double ksiA = 0;
			bool resA = StructuralModelMesh.TryGetKsiPoly(poly, segment, beg, out ksiA);

			double ksiB = 0;
			bool resB = StructuralModelMesh.TryGetKsiPoly(poly, segment, end, out ksiB);

			double lenSeg = StructuralModelMesh.GetLength(segment);
			// Abs makes the length independent of the order of beg and end. Example: a segment of
			// 8 with beg 0.25 and end 0.75 gives 4. Equal beg and end give 0, and CalcLineLoad
			// then divides by zero, giving an infinite or NaN double.
			double lenLoad = lenSeg * Math.Abs(end - beg);

			// One entry per component: Item1 is the start value, Item2 the end value, Item3 and
			// Item4 the relative range.
			var loadImpulses = new Dictionary<GALVENO.StructModel.Loading.LoadImpulseComponent, Tuple<double, double, double, double>>();

			var toH = ConvertToImpulse(totalImpulse);

			// CalcLineLoad uses Add, so this loop needs the fresh dictionary built above; a
			// component already present would throw.
			foreach (GALVENO.StructModel.Loading.LoadImpulseComponent component in Enum.GetValues(typeof(GALVENO.StructModel.Loading.LoadImpulseComponent)))
			{
				CalcLineLoad(lenLoad, loadImpulses, a, b, component);
			}

			// A load stays null when every value of its group passes the one-argument NumbersEqual
			// test, so no empty load is created in the model.
			GALVENO.StructModel.Loading.ILoadOnLine loadOnLineFOH = null, loadOnLineFHO = null;

			// FULL LINE CHECK
			if (!NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fx].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fx].Item2)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fy].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fy].Item2)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fz].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fz].Item2))
			{
				// Created only when one of the six force values (Fx, Fy, Fz at start and end)
				// fails the NumbersEqual test; Item1 values give Load and Item2 values give
				// LoadOffset.
				loadOnLineFOH = structuralModel.Loads.CreateLoadOnLine();
				loadOnLineFOH.Line = poly;
				loadOnLineFOH.KsiFrom = ksiA;
				loadOnLineFOH.KsiTo = ksiB;
				loadOnLineFOH.LoadDir = GALVENO.StructModel.Loading.LoadDirection.NormProjected;
				loadOnLineFOH.LoadProj = GALVENO.StructModel.Loading.LoadProjection.LoadLength;
				loadOnLineFOH.LoadType = GALVENO.StructModel.Loading.LoadType.LoadForce;

				// impulse // N  // force
				loadOnLineFOH.Load = new GALVENO.StructModel.Loading.LoadImpulse(
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fx].Item1,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fy].Item1,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fz].Item1
				);
				// In this path Item2 equals Item1, because CalcLineLoad stores the same value
				// twice, so Load and LoadOffset match.
				loadOnLineFOH.LoadOffset = new GALVENO.StructModel.Loading.LoadImpulse(
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fx].Item2,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fy].Item2,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Fz].Item2
				);
			}

			// FULL HOG CHECK
			if (!NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mx].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mx].Item2)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.My].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.My].Item2)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mz].Item1)
				|| !NumbersEqual(loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mz].Item2))
			{
				// Same settings as the force load, but built from the Mx, My and Mz entries and
				// typed as a moment load.
				loadOnLineFHO = structuralModel.Loads.CreateLoadOnLine();
				loadOnLineFHO.Line = poly;
				loadOnLineFHO.KsiFrom = ksiA;
				loadOnLineFHO.KsiTo = ksiB;
				loadOnLineFHO.LoadDir = GALVENO.StructModel.Loading.LoadDirection.NormProjected;
				loadOnLineFHO.LoadProj = GALVENO.StructModel.Loading.LoadProjection.LoadLength;
				loadOnLineFHO.LoadType = GALVENO.StructModel.Loading.LoadType.LoadMoment;
				// impulse // N  // force
				loadOnLineFHO.Load = new GALVENO.StructModel.Loading.LoadImpulse(
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mx].Item1,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.My].Item1,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mz].Item1
				);
				loadOnLineFHO.LoadOffset = new GALVENO.StructModel.Loading.LoadImpulse(
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mx].Item2,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.My].Item2,
					loadImpulses[GALVENO.StructModel.Loading.LoadImpulseComponent.Mz].Item2
				);
			}

			// Item1 holds the force load and Item2 the moment load; either may be null, so callers
			// must check both.
			return new Tuple<GALVENO.StructModel.Loading.ILoadOnLine, GALVENO.StructModel.Loading.ILoadOnLine>(loadOnLineFOH, loadOnLineFHO);
		}

		/// <summary>
		/// Calculate interpolation koeficients.
		/// </summary>
		/// <param name="len">The length.</param>
		/// <param name="loadImpulses">Values will be added to the list.</param>
		/// <param name="a">Load value.</param>
		/// <param name="b">Load value.</param>
		/// <param name="component">The component.</param>
		private static void CalcLineLoad(double len, IDictionary<GALVENO.StructModel.Loading.LoadImpulseComponent, Tuple<double, double, double, double>> loadImpulses, GALVENO.StructModel.Loading.ILoadInPoint a, GALVENO.StructModel.Loading.ILoadInPoint b, GALVENO.StructModel.Loading.LoadImpulseComponent component)
		{
			// Each load point gives one scalar for the requested component.
			var comA = a.GetComponent(component);
			var comB = b.GetComponent(component);

			// The sum of both point values is spread over the loaded length. Example: comA 10,
			// comB 30 and len 4 give 10 at both ends.
			var slope = (comA + comB) / len;
			var concat = slope;

			// Dictionary.Add throws ArgumentException if the component is already in the table.
			loadImpulses.Add(component, new Tuple<double, double, double, double>(slope, concat, 0, 1));
		}

		/// <summary>
		/// Calculate interpolation koeficients.
		/// </summary>
		/// <param name="len">The length.</param>
		/// <param name="loadImpulses">Values will be added to the list.</param>
		/// <param name="totalImpulse">Total impulse.</param>
		/// <param name="component">The component.</param>
		private static void CalcLineLoad(double len, IDictionary<GALVENO.StructModel.Loading.LoadImpulseComponent, Tuple<double, double, double, double>> loadImpulses, System.Windows.Vector totalImpulse, GALVENO.StructModel.Loading.LoadImpulseComponent component)
		{
			// Y is shifted by len to give the resultant position measured from the start. Example:
			// Y 8 with len 6 gives xcog 2.
			var xcog = totalImpulse.Y - len;
			var ksiFrom = 0.0;
			var ksiTo = 1.0;
			double slope1 = 0;
			double slope2 = 0;

			// X carries the total value that the two end intensities must reproduce.
			var total = totalImpulse.X;

			// A total that passes the NumbersEqual test leaves both values at 0.
			if (!NumbersEqual(total))
			{
				// The 1e-4 tolerance is absolute, in the same units as len.
				if (NumbersEqual(xcog, len / 3.0, 1e-4) || NumbersEqual(xcog, 2.0 * len / 3.0, 1e-4))
				{
					// A resultant at one third of the length means a triangle with its peak at the
					// start. Example: len 6 and total 12 give 4 at the start and 0 at the end,
					// with area 4 × 6 / 2 = 12.
					if (NumbersEqual(xcog, len / 3.0, 1e-4))
					{
						// 3a - 0
						slope1 = 2.0 * total / len;
						slope2 = 0;
					}
					else
					{
						// 0 - 3a
						slope2 = 2.0 * total / len;
						slope1 = 0;
					}
				}
				else
				{
					// addition: make it as LINEAR
					slope1 = (4.0 * total * len - 6.0 * total * xcog) / (len * len);
					// The two values satisfy (slope1 + slope2) × len / 2 = total, and the
					// trapezoid's centroid lies at xcog. Example: len 6, total 12 and xcog 3 give
					// slope1 = (288 − 216) / 36 = 2 and slope2 = (24 − 12) / 6 = 2, a uniform
					// load.
					slope2 = (2.0 * total - slope1 * len) / len;
				}
			}

			// The range stored here is always the full 0 to 1.
			loadImpulses.Add(component, new Tuple<double, double, double, double>(slope1, slope2, ksiFrom, ksiTo));
		}

		/// <summary>
		/// Gets the element relative positions on element.
		/// Only tendons and beam reinfocement.
		/// Surface reinforcemnt is calcaulted by meshing.
		/// </summary>
		/// <param name="structuralModel">The structural model.</param>
		/// <param name="elemTendonPoss">The element tendon position (optional).</param>
		/// <returns>The element relative positions on element.</returns>
		public static IDictionary<ISegment3D, IList<BindedPointPosition>> ElementRelativePositions(IStructuralModel structuralModel, IDictionary<GALVENO.StructModel.Structure.IElement1D, IList<double>> elemTendonPoss)
		{
			// Each helper below adds to this same dictionary, so entries from earlier calls are
			// present for later ones.
			IDictionary<ISegment3D, IList<BindedPointPosition>> ret = new Dictionary<ISegment3D, IList<BindedPointPosition>>();

			var dispatch = new StructuralAnalysisDispatch();
			// Reinforced beams come first, then continuous reinforcement, then tendons; the last
			// two also receive elemTendonPoss.
			dispatch.AddReinforcedBeamsPosition(structuralModel, ret, false);
			dispatch.AddContinuousReinforcementPosition(structuralModel, ret, elemTendonPoss);
			dispatch.AddTendonPosition(structuralModel, ret, elemTendonPoss);

			return ret;
		}

		/// <summary>
		/// Gets the element relative positions on element on emshed element.
		/// </summary>
		/// <param name="structuralModel">The structural model.</param>
		/// <param name="elemTendonPoss">The element tendon position (optional).</param>
		/// <param name="mesh">The mesh of elements.</param>
		/// <returns>The element relative positions on element on emshed element.</returns>
		public static IDictionary<ISegment3D, IList<BindedPointPosition>> ElementRelativePositionsToMesh(IStructuralModel structuralModel, IDictionary<GALVENO.StructModel.Structure.IElement1D, IList<double>> elemTendonPoss, IDictionary<GALVENO.StructModel.Structure.IMember1D, IList<IPoint3D>> mesh)
		{
			IDictionary<ISegment3D, IList<BindedPointPosition>> ret = new Dictionary<ISegment3D, IList<BindedPointPosition>>();

			// Each entry pairs a member with the mesh points along it.
			foreach (var member in mesh)
			{
				var members = member.Key;
				// Indices of mesh points not yet assigned to an element of this member.
				var memberSegs = new List<int>();
				for (int i = 0; i < member.Value.Count; i++)
				{
					memberSegs.Add(i);
				}

				var elements = members.Elements;
				// Elements are visited in the order the member returns them.
				foreach (var elem in elements)
				{
					var newSegms = new List<BindedPointPosition>();

					for (int i = 0; i < member.Value.Count; i++)
					{
						if (memberSegs.Contains(i))
						{
							double val = 0;
							// A point counts as on the segment only when TryGetKsiPoly succeeds
							// within its 1e-4 tolerances; val is then its relative position on
							// that segment.
							if (StructuralModelMesh.TryGetKsiPoly(elem.Segment, member.Value[i], out val, 1e-4, 1e-4, false))
							{
								var point = new BindedPointPosition(val, member.Value[i]);
								newSegms.Add(point);

								// Removing the index gives a point shared by two adjacent
								// elements, such as their joint, only to the element visited
								// first.
								memberSegs.Remove(i);
							}
						}
					}

					// Points are sorted by relative position because the mesh order need not
					// follow the segment direction.
					var newSegmsOrdered = newSegms.OrderBy(it => it.Position).ToList();

					var first = newSegmsOrdered.FirstOrDefault();
					if (first == null || !NumbersEqual(first.Position))
					{
						// The segment start is added at 0 when no point was found or the smallest
						// position is not at the start.
						newSegmsOrdered.Insert(0, new BindedPointPosition(0.0, elem.Segment.StartPoint));
					}

					var last = newSegmsOrdered.LastOrDefault();
					// The end check uses an explicit 1e-10 tolerance around 1. Example: found
					// positions 0.5 and 0.0 become 0, 0.5, 1; no found points give 0, 1.
					if (last == null || !NumbersEqual(last.Position, 1.0, 1e-10))
					{
						newSegmsOrdered.Add(new BindedPointPosition(1.0, elem.Segment.EndPoint));
					}

					// A segment reached through two members would make Add throw.
					ret.Add(elem.Segment, newSegmsOrdered);
				}
			}

			var dispatch = new StructuralAnalysisDispatch();

			// Tendon correction runs after every element of every member has its padded, ordered
			// list.
			dispatch.CorrectTendonPosition(structuralModel, ret, elemTendonPoss);

			return ret;
		}
	}
}
