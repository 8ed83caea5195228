using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// The design sets shipped with the program: a folder laid out as the cloud cache is
	/// (data-sets.json, design-items_{set id}.json, picture_{id}.png) beside the templates' files.
	/// </summary>
	public class IdeaConDesignDataSource : IConDesignDataSource
	{
		private readonly string folderPath;

		private readonly Serializator serializator = new Serializator();

		public IdeaConDesignDataSource(string folderPath)
		{
			this.folderPath = folderPath;
		}

		public Serializator GetSerializator()
		{
			return this.serializator;
		}

		/// <summary>
		/// The folder is read afresh each time; a folder without sets gives an empty snapshot.
		/// </summary>
		public Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData)
		{
			return Task.Run<IConDesignDataSnapshot>(() =>
			{
				List<ConDesignSet> designSets = this.Read<List<ConDesignSet>>("data-sets.json") ?? new List<ConDesignSet>();
				List<ConDesignItem> designItems = designSets
					.SelectMany(s => this.Read<List<ConDesignItem>>($"design-items_{s.Id}.json") ?? new List<ConDesignItem>())
					.ToList();
				return new DataSnapshot { DesignSets = designSets, DesignItems = designItems };
			});
		}

		public bool CanGetPicture(Guid pictureId)
		{
			return File.Exists(this.PicturePath(pictureId));
		}

		public Task<byte[]> GetPictureAsync(Guid pictureId)
		{
			return Task.Run(() => File.ReadAllBytes(this.PicturePath(pictureId)));
		}

		private string PicturePath(Guid pictureId)
		{
			return Path.Combine(this.folderPath, $"picture_{pictureId}.png");
		}

		private T Read<T>(string fileName) where T : class
		{
			string path = Path.Combine(this.folderPath, fileName);
			return File.Exists(path) ? this.serializator.Deserialize<T>(File.ReadAllText(path)) : null;
		}

		private class DataSnapshot : IConDesignDataSnapshot
		{
			public IList<ConDesignSet> DesignSets { get; set; }

			public IList<ConDesignItem> DesignItems { get; set; }
		}
	}
}
