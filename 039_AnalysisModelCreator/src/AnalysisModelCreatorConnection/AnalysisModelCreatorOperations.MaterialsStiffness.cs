using System;
using System.Linq;
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Sections;
using GALVENO.StructModel.Loads;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.RUS;
using AnalysisModelMesher;

namespace AnalysisModelCreatorConnection
{
	public static partial class AnalysisModelCreatorOperations
	{
		private static IPolyLine3D BuildRotatedPolyLine(IList<IPoint3D> plane1, IList<IPoint3D> plane2, double boltDiameter)
		{
			double tempBoltHeightDivByTwo = boltDiameter * 0.5d;

			IPoint3D p1 = null;
			IPoint3D p2 = null;
			GetThicknessPoints(plane1, out p1, out p2);

			Point3D planeOneCenter = PointOperations.Create3DPoint((p1.X + p2.X) * 0.5, (p1.Y + p2.Y) * 0.5, (p1.Z + p2.Z) * 0.5);

			double boltHeight;
			IPoint3D p3 = null;
			IPoint3D p4 = null;
			GetThicknessPoints(plane2, out p3, out p4);

			IPoint3D planeTwoCenter = PointOperations.Create3DPoint((p3.X + p4.X) * 0.5, (p3.Y + p4.Y) * 0.5, (p3.Z + p4.Z) * 0.5);

			boltHeight = PointOperations.DistanceOfTwoPoints(p1, p3);

			// Local x runs from plane1's centre toward plane2's centre, so the corners below are
			// given in that frame.
			var matrix = Matrix44Operations.GetTransformationMatrix(planeOneCenter, planeTwoCenter, p2, Plane.YZ);

			// Corners at y = ±d/2 and x = 0 or boltHeight, e.g. d = 0.02 puts them at ±0.01. They
			// are added in loop order so each segment starts where the last ended.
			var posTemp1 = PointOperations.TransformPoint(matrix, PointOperations.Create3DPoint(0.0, tempBoltHeightDivByTwo, 0.0));
			var posTemp2 = PointOperations.TransformPoint(matrix, PointOperations.Create3DPoint(0.0, -tempBoltHeightDivByTwo, 0.0));

			var posTemp3 = PointOperations.TransformPoint(matrix, PointOperations.Create3DPoint(boltHeight, -tempBoltHeightDivByTwo, 0.0));
			var posTemp4 = PointOperations.TransformPoint(matrix, PointOperations.Create3DPoint(boltHeight, tempBoltHeightDivByTwo, 0.0));

			PolyLine3D boltPolyline = new PolyLine3D();
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(posTemp1, posTemp2));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(posTemp2, posTemp3));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(posTemp3, posTemp4));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(posTemp4, posTemp1));

			return boltPolyline;
		}

		private static IPolyLine3D BuildSplitPolyLine(IList<IPoint3D> plane1, IList<IPoint3D> plane2)
		{
			IPoint3D p0, p1, p2;
			GetHeightPoints(plane1, out p0, out p1, out p2);
			
			IPoint3D p01, p12, p02;
			GetHeightPoints(plane2, out p01, out p12, out p02);

			// Midpoints of the edges from p0, taken on both planes, form the split quadrilateral.
			p1 = PointOperations.Create3DPoint((p0.X + p1.X) * 0.5, (p0.Y + p1.Y) * 0.5, (p0.Z + p1.Z) * 0.5);
			p2 = PointOperations.Create3DPoint((p0.X + p2.X) * 0.5, (p0.Y + p2.Y) * 0.5, (p0.Z + p2.Z) * 0.5);

			p12 = PointOperations.Create3DPoint((p01.X + p12.X) * 0.5, (p01.Y + p12.Y) * 0.5, (p01.Z + p12.Z) * 0.5);
			p02 = PointOperations.Create3DPoint((p01.X + p02.X) * 0.5, (p01.Y + p02.Y) * 0.5, (p01.Z + p02.Z) * 0.5);

			PolyLine3D boltPolyline = new PolyLine3D();
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(p1, p2));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(p2, p02));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(p02, p12));
			PolyLine3DOperations.AddLineWithCheckDeviation(boltPolyline, SegmentOperations.Create3DSegment(p12, p1));

			return boltPolyline;
		}
		
		/// <summary>
		/// Get thickness points of the cross section = parallel rectangular planes
		/// </summary>	
		public static void GetThicknessPoints(IList<IPoint3D> points, out IPoint3D aa, out IPoint3D vv)
		{
			aa = PointOperations.GetPointFromListByIndex(points, 0);
			var bb = PointOperations.GetPointFromListByIndex(points, 1);
			var cc = PointOperations.GetPointFromListByIndex(points, points.Count() - 1);			
			var dir1 = VectorOperations.Create3DVectorFromTwoPoints(bb, aa);
			var dir2 = VectorOperations.Create3DVectorFromTwoPoints(aa, cc);

			
			// True when last→first and first→second give equal vectors, i.e. the first three
			// corners in that walk lie on one straight edge.
			if (VectorOperations.AreEqual(dir1, dir2, 0.0001))
			{
				if (points.Count() == 5)
				{	//Should not be a case with a five-point rectangle		
					// With five points the far side is taken from points 2 and 3 instead of the
					// second and last points.
					var ee = PointOperations.GetPointFromListByIndex(points, 2);
					var ff = PointOperations.GetPointFromListByIndex(points, 3);
					vv = PointOperations.Create3DPoint((ee.X + ff.X) * 0.5, (ee.Y + ff.Y) * 0.5, (ee.Z + ff.Z) * 0.5);
					PointOperations.DistanceOfTwoPoints(bb, cc);
					return;
				}
			}

			// vv is the midpoint between the neighbours of point 0, opposite aa across the
			// thickness.
			vv = PointOperations.Create3DPoint((bb.X + cc.X) * 0.5, (bb.Y + cc.Y) * 0.5, (bb.Z + cc.Z) * 0.5);
		}

		/// <summary>
		/// First 2 points are on the height side and the last one is on the width side
		/// </summary>		
		public static void GetHeightPoints(IList<IPoint3D> points, out IPoint3D aa, out IPoint3D bb, out IPoint3D cc)
		{
			aa = PointOperations.GetPointFromListByIndex(points, 0);
			bb = PointOperations.GetPointFromListByIndex(points, 1);
			cc = PointOperations.GetPointFromListByIndex(points, points.Count() - 1);
			var dir1 = VectorOperations.Create3DVectorFromTwoPoints(bb, aa);
			var dir2 = VectorOperations.Create3DVectorFromTwoPoints(aa, cc);
			
			if (VectorOperations.AreEqual(dir1, dir2, 0.0001))
			{
				if (points.Count() == 5)
				{	//Should not be a case with a five-point rectangle	
					// Same collinear five-point case as GetThicknessPoints: the side points move
					// to indices 2 and 3.
					bb = PointOperations.GetPointFromListByIndex(points, 2);
					cc = PointOperations.GetPointFromListByIndex(points, 3);
				}
			}
		}
		
		public static bool PlaneWeld(IList<IPoint3D> points)
		{
			var p1 = PointOperations.GetPointFromListByIndex(points, 0);
			var p2 = PointOperations.GetPointFromListByIndex(points, 1);
			var p3 = PointOperations.GetPointFromListByIndex(points, points.Count() - 1);
			var dir1 = VectorOperations.Create3DVectorFromTwoPoints(p2, p1);
			var dir2 = VectorOperations.Create3DVectorFromTwoPoints(p1, p3);

			// Same collinearity test as GetThicknessPoints and GetHeightPoints, with the same
			// 0.0001 tolerance.
			return VectorOperations.AreEqual(dir1, dir2, 0.0001);
		}
		
		/// <summary>
		/// Create a members from analysis model
		/// </summary>
		public static IDictionary<int, IMember1D> CreateMembersFromAm(AnalysisModel.IAnalysisModel analysisModel)
		{
			IDictionary<int, IMember1D> dictMem = new Dictionary<int, IMember1D>();
			foreach (var item in analysisModel.ElementTopologicalGroups)
			{
				IPoint3D start = null;
				IPoint3D end = null;
				// Only the first element of each group sets the member line. Groups whose nodes
				// are not found are left out of the result.
				if (FindRodNode(analysisModel.Geometry, item.Value[0].BeginNode, ref start) && FindRodNode(analysisModel.Geometry, item.Value[0].EndNode, ref end))
				{
					ISegment3D memberLine = SegmentOperations.Create3DSegment(start, end);
					IPolyLine3D memberCurve = new PolyLine3D();
					PolyLine3DOperations.AddLineWithCheckDeviation(memberCurve, memberLine);

					IElement1D element = Element1DOperations.Create();
					// Element and member take the group key as Id, and Dictionary.Add throws if
					// that key repeats.
					element.Id = item.Key;
					ElementGeometricalSectionPropertiesOperations.SetSpaceCurve(element, memberLine);										
					IMember1D member = Member1DOperations.Create();
					member.Id = item.Key;
					MemberCurveOperations.SetCurve(member, memberCurve);
					MemberOperations.AddElement(member, element);

					dictMem.Add(item.Key, member);
				}
			}

			return dictMem;
		}

		/// <summary>
		/// Gets the material fy for a given thickness.
		/// </summary>		
		public static double GetMaterialFy(IMaterial material, double thickness)
		{		
			// Materials that are not IMatSteel get this fixed value instead of a
			// thickness-dependent one.
			double tempFv = 2.35e+08;

			if (material is IMatSteel)
			{
				return (material as IMatSteel).GetFy(thickness);
			}
			return tempFv;
		}

		/// <summary>
		/// Gets the material fy for a given thickness, not depend on the design code
		/// </summary>		
		public static double GetMaterialDesignFy(IMaterial material, double matSafetyFactor = 1)
		{
			// CHN returns Fywk without applying matSafetyFactor. IND divides by it. Any other
			// material gives 0, which callers must handle.
			if (material is IMatSteelCHN)
			{
				return (material as IMatSteelCHN).Fywk;
			}
			if (material is IMatSteelIND)
			{
				return (material as IMatSteelIND).GetFyk() / matSafetyFactor;
			}

			return 0;
		}

		/// <summary>
		/// Gets the material fy for a given thickness, depend on the design code
		/// </summary>		
		public static double GetMaterialFyDesignRUS(IMaterial material, double thickness)
		{
			double matSafetyFactor = GetMaterialFy(material, thickness);

			IMatSteelRUS matSteelRus = material as IMatSteelRUS;
			if (matSteelRus != null)
			{
				// Holds fy here and becomes fy divided by the RUS factor. Non-RUS materials get
				// plain fy back.
				matSafetyFactor /= matSteelRus.MaterialSafetyFactor;
			}
			return matSafetyFactor;
		}

		/// <summary>
		/// Gets the material fu for a given thickness.
		/// </summary>		
		public static double GetMaterialFu(IMaterial material, double thickness)
		{
			// Fallback fu for materials that are not IMatSteel.
			double tempFy = 3.55e+08;
			if (material is IMatSteel)
			{
				tempFy = (material as IMatSteel).GetFu(thickness);
			}
			return tempFy;
		}

		/// <summary>
		/// Determine the tensile stiffness of a bolt.  
		/// This can either be the threaded portion or the stiffness of the non threaded portion if it has a smaller diameter
		/// </summary>		
		public static double StiffnessBoltTension(double e, double db, double dh, double dw1, double dw2, double lw, double ls, double lt, double ass, double att)
		{
			// The bolt is treated as springs in series: shank, thread and the cb term below are
			// flexibilities that add, and the result is the inverse of their sum. The 0.4·db and
			// 0.85·db terms lengthen the shank and thread, e.g. ls = 0.05, db = 0.02 gives 0.058 /
			// (e·ass).
			double cs = (ls + 0.4 * db) / (e * ass); //stiffness of a bolt shank
			double ct = (lt + 0.85 * db) / (e * att); //stiffness of a threaded part	
			double subTotal_1 = cs + ct; //stiffness of a nonthreaded+ threaded part

			// If dw1 equals dw2 this divides by zero, giving ±Infinity (Atan then gives ±π/2), or
			// NaN when lw also equals dh.
			double alfa = 0.75 * dh * (lw - dh) / (Math.Pow(dw1, 2) - Math.Pow(dw2, 2));

			//stiffness of the head
			double e1 = 0.7853981633974483 * (Math.Pow(dh, 2) - Math.Pow(dw1, 2));


			//stiffness of the rest of the bolt between nut and the head. expanding cone
			double e2 = 0.5 * (Math.Pow(dw2, 2) - Math.Pow(dh, 2)) * Math.Atan(alfa);

			//stiffness of whole bolt
			double subTotal_2 = e1 + e2;
			double cb = lw / (e * subTotal_2);

			return 1d / (subTotal_1 + cb);
		}

		/// <summary>
		/// Determine the stiffness in shear of a bolt.  
		/// Slip is ignored during the calculation but the stiffness returned can be 
		/// replaced should the force applied be shown to cause a slip in the analysis.
		/// </summary>		
		public static double StiffnessBoltShear(double e, double d, double fub, double fup, double minth)
		{
			const double dh = 0.016;

			// Uses the fixed dh of 0.016, e.g. d = 0.02, fub = 8e8 gives 8·0.0004·8e8/0.016 =
			// 1.6e8.
			var ca = 8 * d * d * fub / dh; //bearing
			var emoduliRatio = 1.25; //e/fuk      
			var ea = BoltEdgeFactor(minth, dh); //sheet thickness factor of longitudinal reinforcement layer
			var cs = 12d * emoduliRatio * ea * d * fup; //shear stiffness in the sliding interface of the bolt       

			// Bearing and interface act in series, so a zero ca or cs makes the result zero.
			var bolShear = 1 / ca + 1 / cs;
			return 1 / bolShear;
		}

		private static double BoltEdgeFactor(double thickness, double dh)
		{
			// Capped at 2.5, reached once thickness ≥ 2.5·dh/1.5, about 0.0267 for dh = 0.016;
			// thickness 0.01 gives 0.9375.
			var ea = 1.5 * thickness / dh; //sheet thickness factor of longitudinal reinforcement layer
			if (ea > 2.5) { ea = 2.5; }

			return ea;
		}

		/// <summary>
		/// Adapt sign of m to mstart
		/// </summary>		
		public static double AdaptLoadVal(double m, double mstart)
		{
			// An mstart within 0.0001 of zero is replaced by m. Otherwise only mstart's sign
			// changes, and only when m is negative: m = -3 turns 5 into -5 and -5 into 5.
			if (!MathOperations.AreEqual(mstart, 0, 0.0001))
			{
				if (!MathOperations.AreEqual(m, 0, 1e-10) && ((m) < 0))
				{
					mstart = mstart * -1;
				}
			}
			else
			{
				mstart = m;
			}

			return mstart;
		}

	}
}
