using System;
using System.IO;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.ResultsIOM;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using Xunit;

namespace Tests
{
	public class ResultOperationTests
	{
		// A beam along x made of one FE element (id 7, from structural element 3) whose results the
		// solver gave in axes turned by 30° about x from the element's local ones: its reference
		// vector gives local y = (0, 1, 0), its orientation is (0, cos 30°, sin 30°).
		private static (StructuralModel, AnalysisModelK2) Beam()
		{
			var model = new StructuralModel();
			var element = new Element1D { Segment = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(4, 0, 0)) };
			model.GetContainer<IElement1D>().Add(element);
			element.Id = 3;
			var analysis = new AnalysisModelK2();
			double a = Math.PI / 6;
			analysis.Elements1D.Add(new FemElement1D
			{
				Id = 7, Mark = 3, LocalX = 1, RefVectorZ = 1,
				OrientationY = Math.Cos(a), OrientationZ = Math.Sin(a),
			});
			return (model, analysis);
		}

		// The index: element count and load-case count, then id, sections and byte offset each.
		private static string Index(string folder, long id, long loadCases = 1)
		{
			string path = Path.Combine(folder, "forces.idx");
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				foreach (long value in new long[] { 1, loadCases, id, 1, 0 })
				{
					writer.Write(value);
				}
			}

			return path;
		}

		private static string Data(string folder, params float[] values)
		{
			string path = Path.Combine(folder, "forces.dat");
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				foreach (float value in values)
				{
					writer.Write(value);
				}
			}

			return path;
		}

		private static float[] Read(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			var values = new float[bytes.Length / 4];
			Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
			return values;
		}

		// By hand: Vy1 = 10, Vz1 = 0 at 30° give Vy = 10 cos 30° = 8.660, Vz = 10 sin 30° = 5;
		// My1 = 0, Mz1 = 4 give (-My, Mz) turned: -My = -4 sin 30° = -2, so My = 2, Mz = 4 cos 30° = 3.464.
		// The second load case's six values follow the first's in the section: Vy1 = 0, Vz1 = 10 give
		// Vy = -10 sin 30° = -5, Vz = 8.660; My1 = 4, Mz1 = 0 give -My = -4 cos 30°, so My = 3.464, Mz = -2.
		[Fact]
		public void PrincipalForcesOfTheSolverAreTurnedIntoTheElementsLocalAxes()
		{
			string folder = Path.Combine(Path.GetTempPath(), "resop-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var (model, analysis) = Beam();
			string data = Data(folder, 0.5f, 100, 10, 0, 1, 0, 4, 200, 0, 10, 2, 4, 0);

			ResultOperation.UpdateToLocalForces(Index(folder, 7, 2), data, model, analysis);

			float[] values = Read(data);
			Assert.Equal(new[] { 0.5f, 100f, 8.660f, 5f, 1f, 2f, 3.464f, 200f, -5f, 8.660f, 2f, 3.464f, -2f }, values, new TolerantComparer());
		}

		// An index that names no FE element of the structure's elements changes nothing.
		[Fact]
		public void ResultsOfElementsNotInTheModelStayAsStored()
		{
			string folder = Path.Combine(Path.GetTempPath(), "resop-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var (model, analysis) = Beam();
			string data = Data(folder, 0.5f, 100, 10, 0, 1, 0, 4);

			ResultOperation.UpdateToLocalForces(Index(folder, 8), data, model, analysis);

			Assert.Equal(new[] { 0.5f, 100f, 10f, 0f, 1f, 0f, 4f }, Read(data));
		}

		// A data file the solver did not write fails the conversion, and the caller hears of it
		// (the solver service marks the analysis done only after a conversion that went through).
		[Fact]
		public void AConversionThatFailsIsReported()
		{
			string folder = Path.Combine(Path.GetTempPath(), "resop-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var (model, analysis) = Beam();
			string index = Index(folder, 7);
			string data = Path.Combine(folder, "forces.dat");

			Assert.Throws<FileNotFoundException>(() => ResultOperation.UpdateToLocalForces(index, data, model, analysis));
			Assert.Throws<FileNotFoundException>(() => ResultOperation.UpdateToPrincipalForces(index, data, model, analysis));
		}

		private class TolerantComparer : System.Collections.Generic.IEqualityComparer<float>
		{
			public bool Equals(float x, float y) => Math.Abs(x - y) < 1e-3;

			public int GetHashCode(float obj) => 0;
		}
	}
}
