using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// One picture of a report section: its name, its presenter type and whether it is printed.
	/// </summary>
	public interface IProtocolSettingsItemPicture : IPersistentBase
	{
		/// <summary>Gets or sets whether the picture is printed.</summary>
		bool PrintPicture { get; set; }

		/// <summary>Gets or sets the name of the picture.</summary>
		string PictureName { get; set; }

		/// <summary>Gets or sets the presenter type (a TendonDesignerScene2DPresenters value).</summary>
		object PresenterType { get; set; }

		/// <summary>Copies the picture setting.</summary>
		object Clone();
	}
}
