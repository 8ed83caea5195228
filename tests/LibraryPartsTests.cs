using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrideZa.ConDesignProposer.Common;
using PrideZa.DocGen.Interop;
using PrideZa.Reporting.Abstractions;
using PrideZa.SolutionRepository;
using Xunit;

namespace Tests
{
	public class LibraryPartsTests
	{
		static string NewFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "libs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		static ConDesignSet Set(string name) => new ConDesignSet { Id = Guid.NewGuid(), Name = name };

		static ConDesignItem Item(ConDesignSet set, string template) => new ConDesignItem
		{
			ConDesignSetId = set.Id,
			ConDesignItemId = Guid.NewGuid(),
			Name = set.Name + " item",
			DesignData = new ConDesignData { Manufacture = new ConManufacture { ConnectionTemplate = template } },
		};

		static byte[] Json(object value) => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));

		// The design-set service as the repository sees it: it hands out the sets and items it was
		// given, or fails as an unreachable service does.
		class DesignSetService : IConnectionBrowserCloudClient
		{
			public List<ConDesignSet> Sets = new List<ConDesignSet>();
			public List<ConDesignItem> Items = new List<ConDesignItem>();
			public bool Online = true;

			Task<byte[]> Answer(Func<object> value) =>
				this.Online ? Task.FromResult(Json(value())) : Task.FromException<byte[]>(new IOException("offline"));

			public Task<byte[]> GetDesignSetsAsync(CancellationToken t) => this.Answer(() => this.Sets);
			public Task<byte[]> GetDesignItemsAsync(Guid id, CancellationToken t) => this.Answer(() => this.Items.Where(i => i.ConDesignSetId == id));
			public Task<byte[]> GetDesignItemPictureAsync(Guid id, CancellationToken t) => Task.FromException<byte[]>(new IOException("no picture"));
			public Task<bool> IsAvailable() => Task.FromResult(this.Online);
			public Task<byte[]> GetDesignSetAsync(Guid id, CancellationToken t) => throw new NotSupportedException();
			public Task<byte[]> CreateDesignSetAsync(ConDesignSet s, CancellationToken t) => throw new NotSupportedException();
			public Task<bool> DeleteDesignSetAsync(Guid id, CancellationToken t) => throw new NotSupportedException();
			public Task<IConDesignItem> GetDesignItem(Guid id, CancellationToken t) => throw new NotSupportedException();
			public Task<IConDesignItem> PublishAsync(IConDesignItem i, byte[] p, CancellationToken t, ConDesignSetType y) => throw new NotSupportedException();
			public Task DeleteDesignItemAsync(Guid id, CancellationToken t) => throw new NotSupportedException();
			public Task UpdateDesignItemAsync(IConDesignItem i, CancellationToken t) => throw new NotSupportedException();
		}

		// A design set pulled from the service is kept in the local cache; a later repository
		// without the service finds the set and its item there again.
		[Fact]
		public void DesignSetRepositoryCachesASetAndFindsItAgain()
		{
			string shipped = NewFolder(), cache = NewFolder();
			var service = new DesignSetService();
			ConDesignSet set = Set("Bolted splices");
			service.Sets.Add(set);
			service.Items.Add(Item(set, "PHRlbXBsYXRlLz4="));

			var repository = ConDesignRepositoryFactory.CreateLocalRepository(shipped, cache, service);
			((IDesignSetSynchronizer)repository).PullAllDataFromCloudAsync(CancellationToken.None).Wait();
			Assert.Equal(set.Id, repository.ConDesignSets.Single().Id);

			service.Online = false;
			var later = ConDesignRepositoryFactory.CreateLocalRepository(shipped, cache, service);
			Assert.Empty(later.ConDesignSets);
			((IDesignSetSynchronizer)later).LoadAllDataFromCacheAsync(CancellationToken.None).Wait();
			Assert.Equal("Bolted splices", later.ConDesignSets.Single().Name);
			Assert.Equal("PHRlbXBsYXRlLz4=", later.ConDesignItems.Single().DesignData.Manufacture.GetTemplate());

			// Pulling without the service fails and leaves the cached sets in place.
			Assert.ThrowsAny<Exception>(() => ((IDesignSetSynchronizer)later).PullAllDataFromCloudAsync(CancellationToken.None).Wait());
			Assert.Single(later.ConDesignSets);
		}

		// The design sets shipped with the program name their templates by file: an item reads
		// its template from that file (Base64, as the service's items carry it), beside the
		// service's sets.
		[Fact]
		public void ShippedDesignSetsReadTheirTemplatesFromTheFolder()
		{
			string shipped = NewFolder(), cache = NewFolder();
			ConDesignSet ideaSet = Set("Shipped");
			File.WriteAllBytes(Path.Combine(shipped, "data-sets.json"), Json(new[] { ideaSet }));
			File.WriteAllBytes(Path.Combine(shipped, $"design-items_{ideaSet.Id}.json"), Json(new[] { Item(ideaSet, "endplate.contemp"), Item(ideaSet, "inline") }));
			File.WriteAllText(Path.Combine(shipped, "endplate.contemp"), "<template/>");
			var service = new DesignSetService();
			service.Sets.Add(Set("Cloud"));

			var repository = ConDesignRepositoryFactory.CreateLocalRepository(shipped, cache, service);
			((IDesignSetSynchronizer)repository).PullAllDataFromCloudAsync(CancellationToken.None).Wait();

			Assert.Equal(new[] { "Cloud", "Shipped" }, repository.ConDesignSets.Select(s => s.Name).OrderBy(n => n));
			var templates = repository.ConDesignItems.Select(i => i.DesignData.Manufacture.GetTemplate()).ToList();
			Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("<template/>")), templates);
			Assert.Contains("inline", templates);
		}

		// The report viewer's export: the report's XHTML becomes a Word document holding its
		// heading and table text.
		[Fact]
		public void ReportHtmlIsConvertedToWord()
		{
			string folder = NewFolder();
			string output = Path.Combine(folder, "report.docx");
			IReportDocumentConverter converter = new NativeReportDocumentConverter();
			converter.ConvertHtmlToWord(new ReportConversionRequest
			{
				SourceHtml = "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body><h1>Bolt check</h1>"
					+ "<table class=\"mainTable\"><tr><td>M16 8.8</td><td>OK</td></tr></table></body></html>",
				OriginalFileAddress = Path.Combine(folder, "report.xhtml"),
				OutputPath = output,
			});

			using (ZipArchive docx = ZipFile.OpenRead(output))
			using (var reader = new StreamReader(docx.GetEntry("word/document.xml").Open()))
			{
				string body = reader.ReadToEnd();
				Assert.Contains("Bolt check", body);
				Assert.Contains("M16 8.8", body);
			}
		}

		// A report whose header file (report name + "Header") holds a header table with no logo
		// is still converted; the header's missing image does not abort the export.
		[Fact]
		public void ReportWithAHeaderWithoutImageIsConvertedToWord()
		{
			string folder = NewFolder();
			string output = Path.Combine(folder, "report.docx");
			File.WriteAllText(Path.Combine(folder, "reportHeader.xhtml"), "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body>"
				+ "<table class=\"mainTable\"><thead><tr><td><table><tr><td>Project 7</td></tr></table></td></tr></thead></table></body></html>");
			IReportDocumentConverter converter = new NativeReportDocumentConverter();
			converter.ConvertHtmlToWord(new ReportConversionRequest
			{
				SourceHtml = "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body><h1>Bolt check</h1></body></html>",
				OriginalFileAddress = Path.Combine(folder, "report.xhtml"),
				OutputPath = output,
			});

			using (ZipArchive docx = ZipFile.OpenRead(output))
			using (var reader = new StreamReader(docx.GetEntry("word/document.xml").Open()))
			{
				Assert.Contains("Bolt check", reader.ReadToEnd());
			}
		}

		// Before the Word export, the page's void tags are closed so that it reads as XML; a link
		// that directly follows a meta is closed too.
		[Fact]
		public void ExportClosesEachVoidTagOfThePage()
		{
			var callback = new PrideZa.WebBrowser.Html.CallbackObjectForJs(null);
			string xml = callback.FixEndTag("<head><meta charset=\"utf-8\"><link rel=\"stylesheet\"><meta name=\"report\"></head>",
				new List<string> { "<meta", "<link", "<img" });

			Assert.Equal(3, System.Xml.Linq.XElement.Parse(xml).Elements().Count());
		}
	}
}
