using System.Windows.Documents;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// A block of a report chapter that writes a table of results; what it writes is named by its
	/// object setting (the result, "CssComponents", "ReinforcementMass", "TendonLayers").
	/// </summary>
	public class CheckResultBlockSetting : Block
	{
		public object ObjectSetting { get; set; }
	}
}
