using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	public class BoltGrid : FastenerGrid, IBoltGrid
	{
		public BoltShearType ApplyInteractionBolt { get; set; }
	}
}
