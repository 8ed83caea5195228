using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	public class BasePlateContact : IBasePlateContact
	{
		public BasePlateContactType Type { get; set; }

		public double Thickness { get; set; }
	}
}
