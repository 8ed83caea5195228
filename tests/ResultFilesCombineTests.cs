using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Results;
using Xunit;

namespace Tests
{
	// 064's ResultsHelper over K2 result files: a data file (.sNN: load case count, item count, a
	// header per load case whose last long is the offset of its values in the info file) and its
	// info file (.rNN: 6 floats per item, after a position for positioned results).
	public class ResultFilesCombineTests
	{
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "k2comb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		// One value block per load case; positioned blocks start with the position.
		private static void WriteResults(string pathNoExt, string dataExt, string infoExt, int items, int positions, params float[][] loadCases)
		{
			using (var data = new BinaryWriter(File.Create(pathNoExt + dataExt)))
			using (var info = new BinaryWriter(File.Create(pathNoExt + infoExt)))
			{
				data.Write((long)loadCases.Length);
				data.Write((long)items);
				foreach (float[] block in loadCases)
				{
					data.Write(7L);
					if (positions > 0)
						data.Write((long)positions);
					data.Write(info.BaseStream.Position);
					foreach (float value in block)
						info.Write(value);
				}
			}
		}

		private static float[] ReadFloats(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			var values = new float[bytes.Length / 4];
			Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
			return values;
		}

		private static long[] ReadLongs(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			var values = new long[bytes.Length / 8];
			Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
			return values;
		}

		private static float[] Values(float first, int count)
		{
			var values = new float[count];
			for (int i = 0; i < count; i++)
				values[i] = first + i;
			return values;
		}

		[Fact]
		public void TheDisplacementsOfTwoModelsMergeIntoOneFileLoadCaseByLoadCase()
		{
			string folder = NewFolder();
			try
			{
				string a = Path.Combine(folder, "a"), b = Path.Combine(folder, "b"), merged = Path.Combine(folder, "m");
				WriteResults(a, ".s01", ".r01", 1, 0, Values(1, 6), Values(101, 6));
				WriteResults(b, ".s01", ".r01", 2, 0, Values(11, 12), Values(111, 12));

				ResultsHelper.Merge(a, b, merged, ResultFileType.S01);

				long[] data = ReadLongs(merged + ".s01");
				Assert.Equal(new long[] { 2, 3, 7, 0, 7, 72 }, data);
				float[] info = ReadFloats(merged + ".r01");
				Assert.Equal(36, info.Length);
				Assert.Equal(1f, info[0]);
				Assert.Equal(11f, info[6]);
				Assert.Equal(101f, info[18]);
				Assert.Equal(122f, info[35]);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void MergingFilesWithOtherLoadCaseCountsFails()
		{
			string folder = NewFolder();
			try
			{
				string a = Path.Combine(folder, "a"), b = Path.Combine(folder, "b");
				WriteResults(a, ".s02", ".r02", 1, 0, Values(1, 6));
				WriteResults(b, ".s02", ".r02", 1, 0, Values(1, 6), Values(7, 6));

				Assert.Throws<Exception>(() => ResultsHelper.Merge(a, b, Path.Combine(folder, "m"), ResultFileType.S02));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void AddingALoadCaseOfStressesSumsTheValuesAndKeepsThePositions()
		{
			string folder = NewFolder();
			try
			{
				string target = Path.Combine(folder, "t"), source = Path.Combine(folder, "s");
				// Two positions of one item: the position, then its 6 values.
				var lc0 = new float[] { 0f, 1, 1, 1, 1, 1, 1, 0.5f, 2, 2, 2, 2, 2, 2 };
				var lc1 = new float[] { 0f, 10, 10, 10, 10, 10, 10, 0.5f, 20, 20, 20, 20, 20, 20 };
				WriteResults(target, ".s03", ".r03", 1, 2, lc0, lc1);
				var add = new float[] { 9f, 5, 5, 5, 5, 5, 5, 9f, 6, 6, 6, 6, 6, 6 };
				WriteResults(source, ".s03", ".r03", 1, 2, add);

				ResultsHelper.AddLoadCase(new List<string> { source }, 0, target, 1, ResultFileType.S03);

				float[] info = ReadFloats(target + ".r03");
				Assert.Equal(lc0, info.Take(14).ToArray());
				Assert.Equal(new float[] { 0f, 15, 15, 15, 15, 15, 15, 0.5f, 26, 26, 26, 26, 26, 26 }, info.Skip(14).ToArray());
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
