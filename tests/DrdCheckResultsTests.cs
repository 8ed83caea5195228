using System.Collections.Generic;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using Xunit;

namespace Tests
{
	public class DrdCheckResultsTests
	{
		// DRDEditorWr, the editor that hands the results its container, is still pending: this
		// stands in for it with the one container its collections live in.
		private class Editor : IDRDEditorWr
		{
			private readonly Unity.IUnityContainer container = new Unity.UnityContainer();
			public DiWrapperDictionary<SyneLin.WsLibCssService.MaterialData, SyneLin.WsLibCssClient.MaterialDiWrapper> Materials => null;
			public Unity.IUnityContainer GetResourceContext() => container;
		}

		private static CheckResultsData Results(int id, string description, params string[] items)
		{
			return new CheckResultsData
			{
				Nonconformity = new Dictionary<int, NonconformityResData>
				{
					{ id, new NonconformityResData { Id = id, Description = description, ItemNames = new List<string>(items) } },
				},
			};
		}

		[Fact]
		public void NonconformitiesOfARunAreListedThroughTheEditorsWrappersAndViewModel()
		{
			var editor = new Editor();
			var results = new CheckResultsDataWr(editor);

			results.UpdateSource(Results(4, "opening too close to the edge", "W1", "O1"));

			NonconformityResDataWr wr = results.Nonconformities[4];
			var vm = new NonconformityResDataVM(editor.GetResourceContext());
			vm.Initialize(wr);
			Assert.True(results.IsCheckResults);
			Assert.Equal("opening too close to the edge", vm.Description);
			Assert.Equal("W1,O1", vm.ItemNames);
		}

		[Fact]
		public void ANewRunKeepsTheWrapperOfAResultWithTheSameIdAndDropsTheOthers()
		{
			var editor = new Editor();
			var results = new CheckResultsDataWr(editor);
			results.UpdateSource(Results(4, "first", "W1"));
			NonconformityResDataWr kept = results.Nonconformities[4];
			CheckResultsData second = Results(4, "second", "W2");
			second.Nonconformity.Add(5, new NonconformityResData { Id = 5, Description = "new" });

			results.UpdateSource(second);
			Assert.Same(kept, results.Nonconformities[4]);
			Assert.Equal("second", kept.Description);
			results.UpdateSource(Results(5, "only", "W3"));

			Assert.Null(results.Nonconformities[4]);
			Assert.Equal("only", results.Nonconformities[5].Description);
			Assert.Equal(1, results.Nonconformities.Count);
		}
	}
}
