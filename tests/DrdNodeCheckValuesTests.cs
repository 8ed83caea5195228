using System;
using System.IO;
using System.Linq;
using AnalysisModel;
using GALVENO.Results;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using Xunit;

namespace Tests
{
	public class DrdNodeCheckValuesTests
	{
		// The node checks' registry names the deformation components a node check reads, and a
		// dependent value by the components it is made of; here the components are read from a
		// node's deformation as the solver leaves it (the names are the hidden table's keys).
		[Fact]
		public void RegistryPicksTheDeformationComponentsOfANode()
		{
			var model = AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), "drd-nodecheck-" + Guid.NewGuid().ToString("N")));
			string file = Path.Combine(model.ResultsPath, "val.1");
			using (var index = new Int64BlockFile())
			{
				index.Open(file, true);
				index.Write(new long[] { 1, 1, 3, 32 }, 0, 4);
				index.Close();
			}
			var values = new FloatBlockFile();
			values.Open(file, true);
			values.Write(new float[] { 0.003f, -0.004f, 0f, 0f, 0f, 0.25f }, 32, 6);
			values.Close();

			using (var reader = new ResultNodeReader(ResultNodeReader.ResultType.Deformation, model, 1))
			{
				ResultNode node = reader.GetResultsById(3).Single();
				var readers = CheckValuesNode.ResultValues();
				var parts = CheckValuesNode.DependetValues()["#-173"];

				Assert.Equal(new[] { "#-37", "#-38" }, parts);
				Assert.Equal(new[] { 0.003f, -0.004f }, parts.Select(p => node.GetValue(readers[p].Item2)));
				Assert.Equal(0.25f, node.GetValue(readers["#-39"].Item2));
				Assert.Equal(4, CheckValuesNode.Identifiers().Count());
			}

			Directory.Delete(model.WorkingDirectory, true);
		}
	}
}
