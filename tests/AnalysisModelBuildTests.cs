using System;
using System.Collections.Generic;
using System.IO;
using GALVENO.Results;
using Xunit;

namespace Tests
{
	public class AnalysisModelBuildTests
	{
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "fem-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static void WriteDoubles(string path, params double[] values)
		{
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				foreach (double value in values)
				{
					writer.Write(value);
				}
			}
		}

		// The find-form results of one beam, as 064's RFEMFiles reads them: NL1 holds the number of load
		// cases, NX1 each item's entry (its start in DX1 after the header, its number of sections), DX1 a
		// header of 20 doubles (the start of the items' data in [1]) and, per section, its position and six
		// values per load case.
		[Fact]
		public void ResultFilesOfAFindFormCalculationGiveTheSectionsAndValuesOfABeam()
		{
			string folder = NewFolder();
			string name = Path.Combine(folder, "Model.dat");
			try
			{
				using (var writer = new BinaryWriter(File.Create(Path.ChangeExtension(name, StringsResult.ext_Type117_NL1))))
				{
					writer.Write(1);
				}
				WriteDoubles(Path.ChangeExtension(name, StringsResult.ext_Type117_NX1), 0, 2);
				var dx1 = new List<double>(new double[20]);
				dx1[1] = 20;
				dx1.AddRange(new double[] { 0.0, 1, 2, 3, 4, 5, 6 });
				dx1.AddRange(new double[] { 2.5, 10, 20, 30, 40, 50, 60 });
				WriteDoubles(Path.ChangeExtension(name, StringsResult.ext_Type117_DX1), dx1.ToArray());

				var files = new RFEMFiles();
				files.OnOpen((long)TypeCalc.FindForm, name, false);
				bool open = files.IsOpen;
				var beam = new ResObjectSelectItem(null) { InxInSolver = 0 };
				int sections = files.ReadNumberOfSection(TypeResults.X, beam);
				float[] values = null;
				IList<IIdentSection> positions = null;
				files.ReadAllResults(TypeResults.X, 0, ref values, ref positions);
				files.OnClose();

				Assert.True(open);
				Assert.Equal(1, files.NumLC);
				Assert.Equal(2, sections);
				Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 10, 20, 30, 40, 50, 60 }, values);
				Assert.Equal(new[] { 0.0, 2.5 }, new[] { ((DxBeam)positions[0]).GetDx(), ((DxBeam)positions[1]).GetDx() });
				Assert.False(files.IsOpen);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// The forces of the find-form results are found by the item's id among DX1's records (from the
		// start in header [7], an id and twelve values each, -1 after the last): an item whose id is not
		// there gets no values, not the data that follows the end mark.
		[Fact]
		public void FindFormForcesOfAnItemNotInTheResultsAreEmpty()
		{
			string folder = NewFolder();
			string name = Path.Combine(folder, "Model.dat");
			try
			{
				using (var writer = new BinaryWriter(File.Create(Path.ChangeExtension(name, StringsResult.ext_Type117_NL1))))
				{
					writer.Write(1);
				}
				WriteDoubles(Path.ChangeExtension(name, StringsResult.ext_Type117_NX1), 0, 1);
				var dx1 = new List<double>(new double[20]);
				dx1[7] = 20;
				dx1.AddRange(new double[] { 3, 0.5, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 });
				dx1.Add(-1);
				for (int i = 0; i < 20; i++)
				{
					dx1.Add(100 + i);
				}
				WriteDoubles(Path.ChangeExtension(name, StringsResult.ext_Type117_DX1), dx1.ToArray());

				var files = new RFEMFiles();
				files.OnOpen((long)TypeCalc.FindForm, name, false);
				var beam = new ResObjectSelectItem(null) { InxInSolver = 0 };
				float[] found = null, missing = null;
				IList<IIdentSection> positions = null;
				files.ReadNumberOfSection(TypeResults.F, beam);
				files.ReadAllResults(TypeResults.F, 3, ref found, ref positions);
				files.ReadAllResults(TypeResults.F, 5, ref missing, ref positions);
				files.OnClose();

				Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6 }, found);
				Assert.Equal(new float[6], missing);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
