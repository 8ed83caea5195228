using System.Collections.Generic;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests
{
	public class ConnectionModelTests
	{
		// Cost estimation weighs a fillet weld of the connection model as throat² × length × steel
		// density, twice for a double fillet.
		[Fact]
		public void FilletWeldWeightIsThroatSquaredTimesLengthTimesSteelDensity()
		{
			var line = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.2, 0, 0)) });
			var weld = new WeldOnLine { Size = 0.005, WeldType = WeldTypeCode.Fillet, Geometry = new LinesOfWeld { Line1 = line } };
			var service = new ElementWeightService();

			Assert.Equal(0.005 * 0.005 * 0.2 * 7850.0, service.CalculateFilletWeldWeight(weld), 9);

			weld.WeldType = WeldTypeCode.DoubleFillet;
			Assert.Equal(2 * 0.005 * 0.005 * 0.2 * 7850.0, service.CalculateFilletWeldWeight(weld), 9);
		}

		private class LinesOfWeld : IWeldGeometry
		{
			public IPolyLine3D Line1 { get; set; }
			public IPolyLine3D Line2 { get; set; }
			public ISegment3D RelatedPltEdge { get; set; }
		}

		private class WeldOnLine : IWeld
		{
			public int Id { get; set; }
			public int OCSId { get; set; }
			public int UniqueId => OCSId;
			public string Name { get; set; }
			public int OperationId { get; set; }
			public int OperationSubId { get; set; }
			public IMatrix44 LCS => null;
			public IMaterial Material { get; set; }
			public bool IsValidForAnalysis { get; set; } = true;
			public IList<IWeldable> ConnectedParts { get; } = new List<IWeldable>();
			public WeldTypeCode WeldType { get; set; }
			public double Size { get; set; }
			public IWeldGeometry Geometry { get; set; }
			public WeldLinePlacemet Placement { get; set; }
			public IWeld Clone() => (IWeld)MemberwiseClone();
		}
	}
}
