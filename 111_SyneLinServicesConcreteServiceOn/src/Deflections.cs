/*
 * Holds helpers for deflection checks. Support node positions are kept per one-dimensional member,
 * and a pair of such maps is kept per design member. GetSupports splits that pair into y and z
 * lists, FindPointOnPolyline3D snaps a point to a polyline vertex, and IsWsApp tests the model's
 * generator version.
 */
using CI.Common.CheckMember;
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using static GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Services.Concrete.ServiceOne
{
	public partial class Deflections : IDeflections
	{
		public class Supports : Dictionary<IMember1D, IList<PointSupportNodePosition>>
		{
		}

		public class SupportsMap : Dictionary<IDesignMember, Tuple<Supports, Supports>>
		{
		}

		private static IPoint3D FindPointOnPolyline3D(IPoint3D point, IPolyLine3D poly)
		{
			// Only segment endpoints are candidates, so the result is always a vertex, never a
			// point partway along a segment.
			var points = poly.Segments3D().Select(s => s.Point1).Union((from s in poly.Segments3D() select s.Point2));
			return point.GetClosestPoint(points);
		}

		private static void GetSupports(IMember1D member, Tuple<Supports, Supports> supports, out IList<PointSupportNodePosition> y, out IList<PointSupportNodePosition> z)
		{
			// Item1 gives the y list and Item2 the z list.
			bool aux = GetMemberSupports(supports.Item1, member, out y);
			aux = GetMemberSupports(supports.Item2, member, out z);
		}

		private static bool IsWsApp(IStructuralModelOrigin iStructuralModelOrigin)
		{
			if (iStructuralModelOrigin != null)
			{
				var structModelGeneratorData = iStructuralModelOrigin.GeneratorData as WSStructModelGeneratorData;
				// Returns true only for WSStructModelGeneratorData whose version begins with one
				// of these three prefixes. Any other generator data gives false.
				if (structModelGeneratorData != null && (structModelGeneratorData.SoftwareVersion.StartsWith("21.0") || structModelGeneratorData.SoftwareVersion.StartsWith("20.1") || structModelGeneratorData.SoftwareVersion.StartsWith("21.1")))
				{
					return true;
				}
			}

			return false;
		}

	}
}
