using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Services.Protocol.Concrete;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// How one check of a section is written in the report. The settings dialog edits a clone.
	/// </summary>
	public class SectionCheckReportSetting : ISectionCheckReportSetting
	{
		public bool ResultExplanation { get; set; } = true;

		public bool ResultNonconformity { get; set; } = true;

		public bool ResultPictures => this.PictureList.Any(p => p.PrintPicture);

		public bool DetailedResultsInCheck { get; set; }

		public DetailedResultInPoint DetailedResults { get; set; }

		public int PictureWidth { get; set; } = 500;

		public int PictureHeight { get; set; } = 350;

		public List<SectionCheckReportPicture> PictureList { get; set; } = new List<SectionCheckReportPicture>();

		/// <summary>Offers a picture of the given presenter, unless the check already has one.</summary>
		public void AddPicture(string name, ReinfSectScene2DPresenters type, bool print = true)
		{
			if (!this.PictureList.Any(p => p.PresenterType == type))
			{
				this.PictureList.Add(new SectionCheckReportPicture { PictureName = name, PresenterType = type, PrintPicture = print });
			}
		}

		public object Clone()
		{
			var clone = (SectionCheckReportSetting)this.MemberwiseClone();
			clone.PictureList = this.PictureList.Select(p => new SectionCheckReportPicture { PictureName = p.PictureName, PresenterType = p.PresenterType, PrintPicture = p.PrintPicture }).ToList();
			return clone;
		}
	}
}
