using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AnalysisModel;
using GALVENO.Results;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using Xunit;

namespace Tests
{
	public class DrdDeflectionCheckTests
	{
		// Writes the solver's point deformation file (kind 17: an index of point ids and offsets,
		// then six floats an increment) and reads the point's increments back.
		private static IList<ResultNode> ReadPoint(int pointId, params float[][] increments)
		{
			var model = AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), "drd-deflection-" + Guid.NewGuid().ToString("N")));
			string file = Path.Combine(model.ElmCatalog, "val.17");
			using (var index = new Int64BlockFile())
			{
				index.Open(file, true);
				index.Write(new long[] { 1, increments.Length, pointId, 32 }, 0, 4);
				index.Close();
			}
			var values = new FloatBlockFile();
			values.Open(file, true);
			for (int i = 0; i < increments.Length; i++)
			{
				values.Write(increments[i], 32 + 24 * i, 6);
			}
			values.Close();

			try
			{
				using (var reader = new ResultPointReader(ResultPointReader.ResultType.Deformation, model, increments.Length))
				{
					return reader.ReadNodes(pointId);
				}
			}
			finally
			{
				Directory.Delete(model.WorkingDirectory, true);
			}
		}

		private static IDictionary<ResultPointReader.ResultType, ResultNode> Deformation(ResultNode node)
		{
			return new Dictionary<ResultPointReader.ResultType, ResultNode> { { ResultPointReader.ResultType.Deformation, node } };
		}

		// A point's deflection along the check's direction against the total deflection limit.
		[Fact]
		public void PointDeflectionIsCheckedAgainstTheTotalLimit()
		{
			ResultNode point = ReadPoint(7, new[] { 0.003f, -0.012f, 0f, 0f, 0f, 0f }).Single();
			var check = new DeflectionCheckValueNode("deflection", new Vector(0, -1), new DRDeflectionLimitData(true, 0.02, false, 0));

			double ratio = check.GetValue(Deformation(point), null, null, null, null);

			Assert.Equal(0.6, ratio, 5);
			Assert.Equal(0.012, check.GetValue("M00_405"), 5);
		}

		// A zero total limit gives the check ratio 1, as a zero increment limit does, not an
		// infinite ratio.
		[Fact]
		public void ZeroTotalLimitGivesRatioOne()
		{
			ResultNode point = ReadPoint(5, new[] { 0f, -0.012f, 0f, 0f, 0f, 0f }).Single();
			var check = new DeflectionCheckValueNode("deflection", new Vector(0, -1), new DRDeflectionLimitData(true, 0, false, 0));

			Assert.Equal(1, check.GetValue(Deformation(point), null, null, null, null), 5);
		}

		// With long-term results, the increment limit takes the total and long-term deflections
		// together.
		[Fact]
		public void LongTermIncrementLimitTakesBothDeflections()
		{
			IList<ResultNode> steps = ReadPoint(3, new[] { 0f, -0.010f, 0f, 0f, 0f, 0f }, new[] { 0f, -0.004f, 0f, 0f, 0f, 0f });
			var check = new DeflectionCheckValueNode("deflection", new Vector(0, -1), new DRDeflectionLimitData(false, 0, true, 0.02));

			double ratio = check.GetValue(Deformation(steps[0]), Deformation(steps[1]), null, null, null);

			Assert.Equal(0.7, ratio, 5);
			Assert.Equal(0.014, check.GetValue("M00_412"), 5);
		}

		private class Editor : DRDModeler.DRDPlugIn.IDRDEditorWr
		{
			private readonly Unity.IUnityContainer container = new Unity.UnityContainer();
			public SyneLin.Common.DiWrapperDictionary<SyneLin.WsLibCssService.MaterialData, SyneLin.WsLibCssClient.MaterialDiWrapper> Materials => null;
			public Unity.IUnityContainer GetResourceContext() => container;
		}

		// The result row's check value is the governing ratio, total or increment, never the
		// increment's deflection itself.
		[Fact]
		public void ResultRowsCheckValueIsTheGoverningRatio()
		{
			var editor = new Editor();
			var results = new DRDModeler.DRDPlugIn.CheckResultsDataWr(editor);
			var onlyTotal = new DRDModeler.DRDPlugIn.DeflectionCheckResData { Id = 1, CheckValue = 0.6, DeltaU = 0.012, DeltaUCheck = double.NaN };
			var both = new DRDModeler.DRDPlugIn.DeflectionCheckResData { Id = 2, CheckValue = 0.6, DeltaU = 0.012, DeltaUCheck = 0.4 };
			results.UpdateSource(new DRDModeler.DRDPlugIn.CheckResultsData { CheckDeflection = new Dictionary<int, DRDModeler.DRDPlugIn.DeflectionCheckResData> { { 1, onlyTotal }, { 2, both } } });

			foreach (int id in new[] { 1, 2 })
			{
				var vm = new DRDModeler.DRDPlugIn.DeflectionCheckResDataVM(editor.GetResourceContext());
				vm.Initialize(results.CheckDeflection[id]);
				Assert.Equal(0.6, vm.DeflectionCheckValue, 5);
			}
		}
	}
}
