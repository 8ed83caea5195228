using GALVENO.UI.Services.Protocol.Concrete;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// One picture of a check in the report: its presenter, its name and whether it is printed.
	/// </summary>
	public class SectionCheckReportPicture
	{
		public bool PrintPicture { get; set; } = true;

		public string PictureName { get; set; }

		public ReinfSectScene2DPresenters PresenterType { get; set; }
	}
}
