using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Which chapters of a design beam the report prints, with the picture and table settings of
	/// each chapter.
	/// </summary>
	public interface IDesignBeamDocumentSetting : IModelItem, ICopyable
	{
		bool GeometryDesignBeamEx { get; set; }

		bool StagesEx { get; set; }

		bool TendonsSummaryEx { get; set; }

		bool PositionsEx { get; set; }

		bool GeometryTendonEx { get; set; }

		bool EquivalentLoadEx { get; set; }

		bool LossesEx { get; set; }

		bool ExplanationsEx { get; set; }

		bool NonconformityEx { get; set; }

		bool PicturesEx { get; set; }

		IProtocolSettingsItem GeometryDesignBeamSet { get; set; }

		IProtocolSettingsItem TendonsSummarySet { get; set; }

		IProtocolSettingsItem PositionsSet { get; set; }

		IProtocolSettingsItem GeometryTendonSet { get; set; }

		IProtocolSettingsItem EquivalentLoadSet { get; set; }

		IProtocolSettingsItem LossesSet { get; set; }

		/// <summary>Tells that a setting has changed, so the document is modified.</summary>
		void SomePropertyChanged();

		/// <summary>Whether the nonconformity table of the chapter is printed.</summary>
		bool AddNonconfTable(IProtocolSettingsItem checkSetting);

		/// <summary>Whether the explanation table of the chapter is printed.</summary>
		bool AddExplanationTable(IProtocolSettingsItem checkSetting);

		/// <summary>Whether the picture of the given presenter type is printed.</summary>
		bool AddPicture(object pictureType, IProtocolSettingsItem checkSetting);

		/// <summary>Whether the table of the given type is printed.</summary>
		bool AddTable(object tableType, IProtocolSettingsItem checkSetting);

		/// <summary>The name of the picture of the given presenter type.</summary>
		string GetPictureName(object pictureType, IProtocolSettingsItem checkSetting);
	}
}
