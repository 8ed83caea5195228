using System;
using System.Collections.Generic;
using DRDModeler.DRDPlugIn;
using Xunit;

namespace Tests
{
	public class DrdReactionResultsTests
	{
		// DRDEditorWr is still pending: this stands in for it with the one container the results live in.
		private class Editor : IDRDEditorWr
		{
			private readonly Unity.IUnityContainer container = new Unity.UnityContainer();
			public SyneLin.Common.DiWrapperDictionary<SyneLin.WsLibCssService.MaterialData, SyneLin.WsLibCssClient.MaterialDiWrapper> Materials => null;
			public Unity.IUnityContainer GetResourceContext() => container;
		}

		private static ReactionResDataVM Reaction(ReactionResData.ReactionType subType)
		{
			var editor = new Editor();
			var results = new CheckResultsDataWr(editor);
			results.UpdateSource(new CheckResultsData
			{
				Reaction = new Dictionary<int, ReactionResData>
				{
					{ 3, new ReactionResData { Id = 3, Fx = 1.5, Fz = -2.0, My = 0.25, Type = ReactionResData.ReactionType.ULS, SubType = subType, WsDataName = "A1" } },
				},
			});
			var vm = new ReactionResDataVM(editor.GetResourceContext());
			vm.Initialize(results.Reaction[3]);
			return vm;
		}

		[Fact]
		public void AReactionOfARunIsListedWithTheLabelOfItsKind()
		{
			ReactionResDataVM vm = Reaction(ReactionResData.ReactionType.Anchors);

			// The tool's string table gives its key, as a missing string table does.
			Assert.Equal("AnchoragesLabel", vm.SummarySubType);
			Assert.Equal(-2.0, vm.Fz);
			Assert.Equal("A1", vm.WsDataName);
		}

		[Fact]
		public void AReactionKindWithNoLabelIsRefused()
		{
			ReactionResDataVM vm = Reaction(ReactionResData.ReactionType.ConntectionForce);

			Assert.Throws<ArgumentException>(() => vm.SummarySubType);
		}
	}
}
