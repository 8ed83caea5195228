using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Whether a design beam is printed in the report, and with which document settings.
	/// </summary>
	public interface IDesignBeamReportSetting : IModelItem
	{
		bool Print { get; set; }

		IDesignBeamDocumentSetting DocumentSettings { get; set; }
	}
}
