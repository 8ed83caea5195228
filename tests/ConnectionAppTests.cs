using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using PrideZa.ConDesignProposer.Common;
using PrideZa.SolutionRepository;
using Xunit;

namespace Tests
{
	public class ConnectionAppTests
	{
		// The connection app's design-set repository (ModuleInit creates it through the factory)
		// reads the cloud's sets from its cache folder when the cloud is out of reach (waiting for a
		// cache file that another holder keeps longer than half a minute, as a download under way
		// does), and the proposer offers only the cached items of the asked design code.
		[Fact]
		public void CachedDesignSetsAreProposedByDesignCode()
		{
			string shipped = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			string cache = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var set = new ConDesignSet { Id = Guid.NewGuid(), Name = "Company set", Type = ConDesignSetType.Company };
			var storage = new CloudCacheStorage(cache);
			var held = storage.OpenFileStorageAsync("data-sets.json", CancellationToken.None).Result;
			held.StoreDataAsync(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new[] { set }))).Wait();

			var items = new[] { "ECEN", "AISC" }.Select(code => new ConDesignItem
			{
				ConDesignItemId = Guid.NewGuid(),
				ConDesignSetId = set.Id,
				Name = "End plate " + code,
				DesignCode = code,
				DesignData = new ConDesignData { Manufacture = new ConManufacture { ManufacturingType = ManufacturingTypes.Bolted } },
			}).ToList();
			using (var file = storage.OpenFileStorageAsync($"design-items_{set.Id}.json", CancellationToken.None).Result)
			{
				file.StoreDataAsync(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(items))).Wait();
			}

			IConDesignRepository repository = ConDesignRepositoryFactory.CreateLocalRepository(shipped, cache, new ConnectionBrowserCloudClient(null));
			var load = ((IDesignSetSynchronizer)repository).LoadAllDataFromCacheAsync(CancellationToken.None);
			Thread.Sleep(TimeSpan.FromSeconds(32));
			Assert.False(load.IsCompleted);
			held.Dispose();
			load.Wait();
			var proposer = new PrideZa.ConDesignProposer.ConDesignProposer(repository);

			var proposed = proposer.ProposeItems(new ProposalPreferences { Code = "ECEN", Bolted = true }).ToList();

			Assert.Equal("End plate ECEN", Assert.Single(proposed).Name);
			Assert.Equal("Company set", proposer.GetDesignSet(proposed[0].ConDesignSetId).Name);
		}

		// The design browser's publisher lists the design sets to publish into in a combo box that
		// shows each item's DisplayValue (and writes its Value back), each set named by its kind.
		// The sets are handed in as its repository's reading (a pool thread's work that ends in the
		// WPF dispatcher, which Mono lacks) leaves them.
		[Fact]
		public void PublisherOffersDesignSetsByName()
		{
			var vm = new ConDesignBrowserUI.ViewModel.PublisherDlgVM(new ConDesignItem(), null, new NoSetsRepository(), null);
			typeof(ConDesignBrowserUI.ViewModel.PublisherDlgVM).GetField("myCDSList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, new[] { ConDesignSetType.DefaultPrivateSet, ConDesignSetType.DefaultCompanySet }.Select(type => new ConDesignSet { Type = type }).ToList());

			var shown = vm.CDSList.Select(item => System.ComponentModel.TypeDescriptor.GetProperties(item)["DisplayValue"]?.GetValue(item)).ToList();

			Assert.Equal(new object[] { ConDesignBrowserUI.Properties.Resources.Publish_PrivateSet, ConDesignBrowserUI.Properties.Resources.Publish_CompanySet }, shown);
		}

		private sealed class NoSetsRepository : IConDesignRepository
		{
			public IQueryable<ConDesignItem> ConDesignItems => Enumerable.Empty<ConDesignItem>().AsQueryable();

			public IQueryable<ConDesignSet> ConDesignSets => Enumerable.Empty<ConDesignSet>().AsQueryable();

			public IQueryable<ConDesignItemUserAttributes> UserAttributes => Enumerable.Empty<ConDesignItemUserAttributes>().AsQueryable();

			public System.Threading.Tasks.Task<byte[]> GetPictureAsync(Guid pictureId) => System.Threading.Tasks.Task.FromResult<byte[]>(null);
		}

		// The cost estimation prices a fillet weld by the largest size threshold its size reaches;
		// the Nordic codes size a weld by its leg, √2 times the throat, so they reach a higher one.
		[Fact]
		public void FilletWeldUnitCostTakesTheCodesWeldSize()
		{
			var settings = new CI.ApplicationSettings.Cost.CostSettings
			{
				FilletWeldsCost = new System.Collections.Generic.List<CI.ApplicationSettings.Cost.CostItem>
				{
					new CI.ApplicationSettings.Cost.CostItem { Title = "0,004", Value = 10 },
					new CI.ApplicationSettings.Cost.CostItem { Title = "0.006", Value = 20 },
				},
			};
			var weld = new SyneLin.Connections.Model.Weld { Size = 0.005 };

			Assert.Equal(10, new ConModeler.ConnectionPlugIn.Service.CostEstimation.Services.UnitCostService(settings, SyneLin.WsLibCssService.CodeType.SteelEurope).GetFilletWeldUnitCost(weld));
			Assert.Equal(20, new ConModeler.ConnectionPlugIn.Service.CostEstimation.Services.UnitCostService(settings, SyneLin.WsLibCssService.CodeType.SteelFinland).GetFilletWeldUnitCost(weld));
		}

	}
}
