using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Connection
{
	[XmlInclude(typeof(IdeaSMemberImportSettings))]
	public class IdeaConImportSettings
	{
		public string StructProjectFileName { get; set; }
		public string ConnectionFileName { get; set; }
		public string DefaultBoltAssembly { get; set; }
		public bool UseWizard { get; set; }
		public bool ImportDesignLoad { get; set; }
		public bool ImportDetail { get; set; }
		public bool OpenInApplication { get; set; }
		public bool WaitForExit { get; set; }
		public bool CanChangeDesignCodeInWizard { get; set; }
		public bool ExportAllLinearCombination { get; set; }
		public bool StartPrideZaApp { get; set; }
		public static IdeaConImportSettings DefaultNewFromXmlMasterFeaturesAllMembers() { return new IdeaConImportSettings(); }

		/// <summary>The member import's settings: a copy of these settings.</summary>
		public IdeaSMemberImportSettings ToOMIdeaSMemberImportSetting()
		{
			var settings = new IdeaSMemberImportSettings();
			foreach (var property in typeof(IdeaConImportSettings).GetProperties().Where(p => p.CanRead && p.CanWrite))
			{
				property.SetValue(settings, property.GetValue(this));
			}

			settings.CreatedLines = new List<int>(CreatedLines);
			return settings;
		}

		public bool MomentInteractionCheck { get; set; }
		public bool StifferConnections { get; set; }
		public bool OnePageWizard { get; set; }
		public bool ImportIdeaConLoadCases { get; set; }
		public string UserWizardBrand { get; set; }
		public string DesignCode { get; set; }
		public string ProjectDescription { get; set; }
		public string ProjectItemDir { get; set; }
		public string TopologyCode { get; set; }
		public string projectFile { get; set; }
		public string filename { get; set; }

		/// <summary>
		/// Ids of the members (lines) that the import wizard made, as CheckCreatedLines took them.
		/// </summary>
		public List<int> CreatedLines { get; set; } = new List<int>();

		/// <summary>
		/// Takes the lines that the wizard made into the settings, each once and in order of id;
		/// none when the wizard reports none.
		/// </summary>
		public void CheckCreatedLines(IEnumerable<int> createdLines)
		{
			this.CreatedLines = createdLines == null ? new List<int>() : createdLines.Distinct().OrderBy(id => id).ToList();
		}
	}
}
