using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The setup of the bill of material scene; the scene takes all it draws from the model, so the
	/// setup carries no values yet. The client keeps it through BOMSetupWr.
	/// </summary>
	[DataContract]
	public class BOMSetupData
	{
	}
}
