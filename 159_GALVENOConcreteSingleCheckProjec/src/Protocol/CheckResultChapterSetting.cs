using System.Collections;
using System.Collections.Generic;
using GALVENO.UI.Services.Protocol;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// The blocks of each report chapter of a section, found by the chapter's name (a result's type
	/// name). A chapter writes its result table; the reinforced section's chapter writes its
	/// components, reinforcement mass and tendon layers.
	/// </summary>
	public class CheckResultChapterSetting : IChapterSettingProvider
	{
		private readonly Dictionary<string, ChapterBlocks> chapters = new Dictionary<string, ChapterBlocks>();

		public IChapterPresentSetting GetSetting(string chapter)
		{
			if (!this.chapters.TryGetValue(chapter, out ChapterBlocks blocks))
			{
				// The blocks are made when a report first asks for the chapter.
				blocks = new ChapterBlocks();
				string[] tables = chapter == "CI.Services.Concrete.ReinforcedSection.ReinfSection"
					? new[] { "CssComponents", "ReinforcementMass", "TendonLayers" }
					: new[] { chapter };
				foreach (string table in tables)
				{
					blocks.Blocks.Add(new CheckResultBlockSetting { ObjectSetting = table });
				}

				this.chapters[chapter] = blocks;
			}

			return blocks;
		}

		private class ChapterBlocks : IChapterPresentSetting
		{
			public List<object> Blocks { get; } = new List<object>();

			public IEnumerable GetChapterBlocks() => this.Blocks;
		}
	}
}
