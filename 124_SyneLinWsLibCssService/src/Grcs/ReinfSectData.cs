using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// A reinforced section's reinforcement template, sent to the section editor's service and handed back by it (creation from real reinforcement, design, template design table).
	/// </summary>
	[DataContract]
	public class ReinfSectData
	{
	}
}
