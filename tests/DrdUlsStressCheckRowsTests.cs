using System.Collections.Generic;
using System.Linq;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using Xunit;

namespace Tests
{
	public class DrdUlsStressCheckRowsTests
	{
		// DRDEditorWr, the editor that hands the results its container, is still pending: this
		// stands in for it with the one container its collections live in.
		private class Editor : IDRDEditorWr
		{
			private readonly Unity.IUnityContainer container = new Unity.UnityContainer();
			public DiWrapperDictionary<SyneLin.WsLibCssService.MaterialData, SyneLin.WsLibCssClient.MaterialDiWrapper> Materials => null;
			public Unity.IUnityContainer GetResourceContext() => container;
		}

		[Fact]
		public void StressCheckRowsOfARunAreListedHighestIncrementFirst()
		{
			var editor = new Editor();
			var results = new CheckResultsDataWr(editor);
			var stress = new StressCheckResData
			{
				Id = 3,
				Concrete = new ConcreteStressCheckResData
				{
					Concrete = new List<ConcreteStressCheckResDataOneCheck>
					{
						new ConcreteStressCheckResDataOneCheck { Name = "a", Increment = 0.5 },
						new ConcreteStressCheckResDataOneCheck { Name = "b", Increment = 1.0 },
						new ConcreteStressCheckResDataOneCheck { Name = "c", Increment = 0.8 },
					},
				},
				Reinforcement = new ReinforcementStressCheckResData
				{
					Reinforcement = new List<ReinforcementStressCheckResDataOneCheck>
					{
						new ReinforcementStressCheckResDataOneCheck { Name = "r1", Increment = 0.2 },
						new ReinforcementStressCheckResDataOneCheck { Name = "r2", Increment = 0.9 },
					},
				},
			};

			results.UpdateSource(new CheckResultsData { Stress = new Dictionary<int, StressCheckResData> { { 3, stress } } });
			var vm = new StressCheckResDataVM(editor.GetResourceContext());
			vm.Initialize(results.Stress[3]);

			Assert.Equal(new[] { "b", "c", "a" }, vm.ConcreteData.Select(c => c.Name));
			Assert.Equal("b", vm.ActualConcreteData.Name);
			Assert.Equal(new[] { "r2", "r1" }, vm.ReinforcementData.Select(r => r.Name));
		}

		[Fact]
		public void UltimateStrengthRowsComeFromTheirOwnPartOfTheResult()
		{
			var editor = new Editor();
			var results = new CheckResultsDataWr(editor);
			var uls = new UlsStrengthCheckResData
			{
				Id = 7,
				Concrete = new ConcreteULSCheckResData { DetailResults = new List<UlsStrengthCheckConcreteResData> { new UlsStrengthCheckConcreteResData { Name = "wall" } } },
				Reinforcement = new ReinforcementULSCheckResData { DetailResults = new List<UlsStrengthCheckReinforcementResData> { new UlsStrengthCheckReinforcementResData { Name = "bar" } } },
				Tendon = new ReinforcementULSCheckResData { DetailResults = new List<UlsStrengthCheckReinforcementResData> { new UlsStrengthCheckReinforcementResData { Name = "tendon" } } },
			};

			results.UpdateSource(new CheckResultsData { UlsStrength = new Dictionary<int, UlsStrengthCheckResData> { { 7, uls } } });
			var vm = new UlsStrengthCheckResDataVM(editor.GetResourceContext());
			vm.Initialize(results.UlsStrength[7]);

			Assert.Equal("wall", vm.ConcreteData.Single().Name);
			Assert.Equal("bar", vm.ReinforcementData.Single().Name);
			Assert.Equal("tendon", vm.TendonData.Single().Name);
		}
	}
}
