using System;
using System.IO;
using AnalysisModel;
using GALVENO.Results;
using SyneLin.DRDesignCalculator.Result;
using Xunit;

namespace Tests
{
	public class DrdResultReaderTests
	{
		private static AnalysisModelK2 ModelInNewFolder()
		{
			return AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), "drd-results-" + Guid.NewGuid().ToString("N")));
		}

		private static void WriteLongs(string file, long[] values)
		{
			using (var writer = new Int64BlockFile())
			{
				writer.Open(file, true);
				writer.Write(values, 0, values.Length);
				writer.Close();
			}
		}

		private static void WriteFloats(string file, int offset, float[] values)
		{
			var writer = new FloatBlockFile();
			writer.Open(file, true);
			writer.Write(values, offset, values.Length);
			writer.Close();
		}

		// The optimised area of a design group, as the solver leaves it: an index of group id and
		// position, then the values; a group the solver wrote nothing for has no result.
		[Fact]
		public void GroupReaderReadsTheOptimisedAreaOfAGroup()
		{
			var model = ModelInNewFolder();
			WriteLongs(Path.Combine(model.ResultsPath, "index.41"), new long[] { 2, 0, 7, 0, 9, 4 });
			WriteFloats(Path.Combine(model.ResultsPath, "val.41"), 0, new[] { 2.5f, 0.75f });

			using (var reader = new ResultGroupReader(ResultGroupReader.ResultType.OptimizedArea, model))
			{
				var groups = reader.ReadGroups(9);
				Assert.Single(groups);
				Assert.Equal(9, groups[0].GroupId);
				Assert.Equal(0.75f, groups[0].GetValue(0));
				Assert.Empty(reader.ReadGroups(8));
				reader.Close();
			}

			Directory.Delete(model.WorkingDirectory, true);
		}

		// A node's reactions, one block of six values per load increment after the node's offset in
		// the same file as the index.
		[Fact]
		public void NodeReaderReadsTheReactionsOfEachIncrement()
		{
			var model = ModelInNewFolder();
			string file = Path.Combine(model.ResultsPath, "val.2");
			WriteLongs(file, new long[] { 1, 2, 5, 32 });
			WriteFloats(file, 32, new float[] { 1, 2, 3, 4, 5, 6, 10, 20, 30, 40, 50, 60 });

			using (var reader = new ResultNodeReader(ResultNodeReader.ResultType.Reaction, model, 2))
			{
				var nodes = reader.GetResultsById(5);
				Assert.Equal(2, nodes.Count);
				Assert.IsAssignableFrom<ResultReactionNode>(nodes[1]);
				Assert.Equal(3f, nodes[0].GetValue(2));
				Assert.Equal(60f, nodes[1].GetValue(5));
				Assert.Empty(reader.GetResultsById(6));
			}

			Directory.Delete(model.WorkingDirectory, true);
		}

		// A file opened for writing, new or not, reads back what was last written to it, as the
		// solver's seek index is read, rewritten and read again.
		[Fact]
		public void BlockFileReadsBackWhatWasWrittenToIt()
		{
			string file = Path.Combine(Path.GetTempPath(), "drd-block-" + Guid.NewGuid().ToString("N"));
			var read = new long[2];
			using (var index = new Int64BlockFile())
			{
				index.Open(file, true);
				index.Write(new long[] { 1, 2 }, 0, 2);
				index.Read(read, 0, 2);
				Assert.Equal(new long[] { 1, 2 }, read);
				index.Write(new long[] { 3, 4 }, 0, 2);
				index.Read(read, 0, 2);
				Assert.Equal(new long[] { 3, 4 }, read);
			}

			File.Delete(file);
		}
	}
}
