using System.Linq;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.PDesign
{
	/// <summary>The commands a pre-design strategy made, in the order they were added.</summary>
	public class PDDesignData : IPDDesignData
	{
		public IConnectionCmdData[] ConnectionCmdDatas { get; set; } = new IConnectionCmdData[0];

		public void AddPDCommand(IConnectionCmdData cmdData)
		{
			ConnectionCmdDatas = ConnectionCmdDatas.Concat(new[] { cmdData }).ToArray();
		}
	}
}
