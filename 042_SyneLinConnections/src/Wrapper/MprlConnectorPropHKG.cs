using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// A connector's properties for the Hong Kong code, whose bolt shear area and gross area are
	/// both the thread's tensile stress area.
	/// </summary>
	public class MprlConnectorPropHKG : MprlConnectorProp
	{
		public MprlConnectorPropHKG(IBoltAssembly boltAssembly)
			: base(boltAssembly)
		{
		}

		public override double ConnectorGrossArea => Bolt.TensileStressArea;

		public override double A => Bolt.TensileStressArea;
	}
}
