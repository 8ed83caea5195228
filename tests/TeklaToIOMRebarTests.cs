using System;
using System.IO;
using System.Linq;
using PrideZa.TeklaShared.TeklaToIOM;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Tests
{
	// 059's TeklaToIOM: a beam's bars in the stand-in Tekla model into the open model (its rebar import).
	public class TeklaToIOMRebarTests
	{
		// A bent bar of grade B500B, 16 mm, in a beam: one bar in metres along its three points, of a reinforcement
		// material named after its grade (added once to the open model), whose id the material table keeps.
		[Fact]
		public void BeamBarComesInWithItsShapeAndGradeMaterial()
		{
			string folder = Path.Combine(Path.GetTempPath(), "TeklaRebar" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var handler = new ModelHandler();
			Assert.True(handler.Open(folder, false));
			try
			{
				var beam = new Beam(new Point(0, 0, 0), new Point(5000, 0, 0)) { Profile = new Profile { ProfileString = "IPE300" } };
				Assert.True(beam.Insert());
				var bar = new SingleRebar { Grade = "B500B", Size = "16" };
				bar.Polygon.Points.AddRange(new[] { new Point(0, 0, 100), new Point(2000, 0, 100), new Point(2000, 0, 600) });
				beam.AddChild(bar);

				var toIOM = new TeklaToIOM { CountryCode = CountryCode.ECEN };
				var model = new OpenModel();
				var bars = toIOM.ImportRebarFromBeam(model, beam);

				RebarGeneral rebar = Assert.Single(bars);
				Assert.Equal(0.016, rebar.Diameter, 9);
				MatReinforcement material = Assert.Single(model.MatReinforcement);
				Assert.Equal("B500B", material.Name);
				Assert.Same(material, rebar.Material.Element);
				Assert.Equal(toIOM.TableMaterials.MapId("B500B"), material.Id);

				var shape = (RebarShape)rebar.RebarShape.Element;
				Assert.Equal(new[] { 0.0, 0.0, 0.1 }, new[] { shape.SourceGeometry.StartPoint.X, shape.SourceGeometry.StartPoint.Y, shape.SourceGeometry.StartPoint.Z });
				Assert.Equal(new[] { 2.0, 2.0 }, shape.SourceGeometry.Segments.Select(s => s.EndPoint.X));
				Assert.Equal(0.6, shape.SourceGeometry.Segments.Last().EndPoint.Z, 9);
			}
			finally
			{
				handler.Close();
			}
		}
	}
}
