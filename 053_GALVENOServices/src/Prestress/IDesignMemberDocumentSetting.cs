using GALVENO.Prestress.TendonDesignerProject;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Which chapters a design member's report prints: the design beam's document setting under
	/// the name the design member screens use.
	/// </summary>
	public interface IDesignMemberDocumentSetting : IDesignBeamDocumentSetting
	{
	}
}
