using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections.PDesign
{
	/// <summary>What a pre-design strategy designs from: the model, the code, the user's parameters
	/// and the operation's instance that the strategy selector picked.</summary>
	public class PDInput : IPDInput
	{
		public IPDCustomParams PDCustomParams { get; set; }

		public IConnectionModel ConnectionModel { get; set; }

		public CodeType CodeType { get; set; }

		public object Parameter { get; set; }
	}
}
