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

		public CheckResultChapterSetting()
		{
			var reinfSection = new ChapterBlocks();
			foreach (string table in new[] { "CssComponents", "ReinforcementMass", "TendonLayers" })
			{
				reinfSection.Blocks.Add(new CheckResultBlockSetting { ObjectSetting = table });
			}

			this.chapters["CI.Services.Concrete.ReinforcedSection.ReinfSection"] = reinfSection;
		}

		public IChapterPresentSetting GetSetting(string chapter)
		{
			if (!this.chapters.TryGetValue(chapter, out ChapterBlocks blocks))
			{
				blocks = new ChapterBlocks();
				blocks.Blocks.Add(new CheckResultBlockSetting { ObjectSetting = chapter });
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
