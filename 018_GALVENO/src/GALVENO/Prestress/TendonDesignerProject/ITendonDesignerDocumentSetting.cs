using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Which chapters the tendon designer's report prints.
	/// </summary>
	public interface ITendonDesignerDocumentSetting : IPersistentBase
	{
		bool ProjectDataEx { get; set; }

		bool SummaryEx { get; set; }

		bool ConstructionStagesEx { get; set; }

		bool DesignBeamsListEx { get; set; }

		bool TendonsListEx { get; set; }

		bool TableOfContentsEx { get; set; }

		bool PrestressMatListEx { get; set; }

		/// <summary>Tells that a setting has changed, so the document is modified.</summary>
		void SomePropertyChanged();
	}
}
