using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The design beam's document setting is the design member's setting that the tendon service's protocol reads.
	/// </summary>
	partial class DesignBeamDocumentSetting : IDesignMemberDocumentSetting
	{
	}
}
