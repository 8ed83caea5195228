using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
	/// <summary>What a supporting area calculator works on for one concrete block.</summary>
	public class CrtBlockSupportAreaCalculatorData
	{
		public IConcreteBlock CrtBlock { get; set; }

		public IPlate DefaultBasePlate { get; set; }

		public IConnectionModel ConnectionModel { get; set; }

		public IConnectionSetup ConnectionSetup { get; set; }

		/// <summary>The compressed contact regions of all base plates, in the base plate's LCS.</summary>
		public IList<IRegion2D> ContactStressBorderRegions { get; set; }

		/// <summary>The compression centre in the concrete block's LCS.</summary>
		public IPoint3D CompressionCenter { get; set; }
	}
}
